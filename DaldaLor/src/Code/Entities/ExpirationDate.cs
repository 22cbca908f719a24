using System;
using LiteDB;

namespace DaldaLor.Code.Entities
{
    /// <summary>
    /// Stores expiration date
    /// </summary>
    public class ExpirationDate
    {
        /// <summary>
        /// Gets or sets the LiteDB id
        /// </summary>
        public ObjectId Id { get; set; }

        /// <summary>
        /// Gets or sets the expiration date
        /// </summary>
        public DateTime ExpirationDateValue { get; set; }

        /// <summary>
        /// Gets or sets the unitId for Further Validation
        /// </summary>
        public Guid UnitId { get; set; }

        /// <summary>
        /// Gets or sets the Palidin Version
        /// </summary>
        public string PalidinVersion { get; set; }

        /// <summary>
        /// Gets or sets the Auto Update Status;
        /// </summary>
        public bool? AutoUpdatesEnabled { get; set; }
    }
}
