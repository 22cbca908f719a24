/*
 * Describes one alert on a document, linked through PalidinDocumentId, with its PalidinAuthResult,
 * disposition, description, image, display text and timestamps.
 */
using System;
namespace DaldaLor.Code.NewModels
{
    public class AlertsNewPortalModel
    {
        public DaldaLor.Code.DocEngines.PalidinAuthResult Result { get; set; }

        public string Alert { get; set; }
        public string Disposition { get; set; }
        public string AlertDescription { get; set; }
        public Guid PalidinDocumentId { get; set; }
        public string AlertImg { get; set; }
        public DateTime CreatedAt { get; set; }
        /// <summary>
        /// UpdatedAt is a plain DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime UpdatedAt { get; set; }
        public string DisplayName { get; set; }
        public string Information { get; set; }
        public string Actions { get; set; }
    }
}
