/*
 * Stores a saved export setup in LiteDB under an ObjectId: its name, target location, format,
 * field list, filters, timestamps and an export date range.
 */
namespace DaldaLor.Code.Entities
{
    using System;
    using LiteDB;
    using DaldaLor.Code.Enums;

    public class ExportTemplate
    {
        public ExportTemplate()
        {
        }

        public ObjectId Id { get; set; }

        public string Name { get; set; }

        public string SaveToLocation { get; set; }

        public string ExportFormat { get; set; }

        public string Fields { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime ModifiedOn { get; set; }

        public DateTime LastExportedOn { get; set; }

        public EnumSettingsFilters Filters { get; set; }

        public bool RunSinceLastExport { get; set; }

        /// <summary>
        /// DefaultStart and DefaultEnd are nullable, so either end of the range may be left unset.
        /// </summary>
        public DateTime? DefaultStart { get; set; }

        public DateTime? DefaultEnd { get; set; }

    }
}
