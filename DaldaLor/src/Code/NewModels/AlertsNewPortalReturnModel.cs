/*
 * Mirrors AlertsNewPortalModel field for field, except that UpdatedAt is nullable.
 */
using System;
namespace DaldaLor.Code.NewModels
{
    public class AlertsNewPortalReturnModel
    {
        public DaldaLor.Code.DocEngines.PalidinAuthResult Result { get; set; }

        public string Alert { get; set; }
        public string Disposition { get; set; }
        public string AlertDescription { get; set; }
        public Guid PalidinDocumentId { get; set; }
        public string AlertImg { get; set; }
        public DateTime CreatedAt { get; set; }
        /// <summary>
        /// Nullable, so a missing update time can be null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        public string DisplayName { get; set; }
        public string Information { get; set; }
        public string Actions { get; set; }
    }
}
