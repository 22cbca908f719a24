/*
 * Request body sent as JSON for one unit's dependency check: its vendor, installed versions and an
 * engine-changed flag.
 */
using System;

namespace PalidinUpdaterManager.Models
{
    public class DependencyUpdaterModel
    {
        public Guid UnitId { get; set; }
        public DocEngines Vendor { get; set; }
        public string EngineVersion { get; set; }
        public string LibraryVersion { get; set; }
        public string DriversVersion { get; set; }
        public bool EngineChanged { get; set; }
    }

    
}
