/*
 * Database entity for one alert raised on a document, holding the AssureID result, disposition,
 * image and text fields, plus created and updated times.
 */
namespace DaldaLor.Code.NewModels
{
    using AssureTec.AssureID.SDK.TransactionDocument;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class PalidinDocumentAlertsModel
    {
        /// <summary>
        /// Key with DatabaseGeneratedOption.Identity makes AlertId the primary key, with its value
        /// supplied by the database on insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid AlertId { get; set; }
        /// <summary>
        /// PalidinDocumentId ties each alert row to its document.
        /// </summary>
        public Guid PalidinDocumentId { get; set; }
        public string Alert { get; set; }
        public string Disposition { get; set; }
        public AuthenticationResult Result { get; set; }
        public string AlertImg { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string DisplayName { get; set; }
        public string Information { get; set; }
        public string Actions { get; set; }
    }
}
