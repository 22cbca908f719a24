/*
 * LiteDB document holding a unit's license expiry, installed version string and nullable
 * auto-update flag, keyed by ObjectId.
 */
using System;

using LiteDB;

namespace PalidinResources.Models
{
    public class ExpierationDate
    {
        public ObjectId Id { get; set; }
        public DateTime ExpirationDateValue { get; set; }
        public Guid UnitId { get; set; }
        public string PalidinVersion { get; set; }
        public bool? AutoUpdatesEnabled { get; set; }
    }
}
