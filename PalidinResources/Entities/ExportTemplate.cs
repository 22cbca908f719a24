/*
 * Holds a saved export definition in the history database: its name, target folder, format, chosen
 * fields, filters, and the dates of its last edit and export.
 */
using System;
using LiteDB;

namespace PalidinResources.Entities
{
    /// <summary>
    /// Saved export definition as stored in the history database.
    /// </summary>
    public class ExportTemplate
    {
        public ObjectId Id { get; set; }
        public string Name { get; set; }
        public string SaveToLocation { get; set; }
        public string ExportFormat { get; set; }
        public string Fields { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime ModifiedOn { get; set; }
        public DateTime LastExportedOn { get; set; }
        /// <summary>
        /// Kept as a raw BSON value, so the filter shape isn't fixed by this class.
        /// </summary>
        public BsonValue Filters { get; set; }
        public bool RunSinceLastExport { get; set; }
        /// <summary>
        /// Null when the template has no default range bound.
        /// </summary>
        public DateTime? DefaultStart { get; set; }
        public DateTime? DefaultEnd { get; set; }
    }
}
