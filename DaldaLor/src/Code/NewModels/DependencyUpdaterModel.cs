/*
 * Reports a unit's engine, library and driver versions for one DocEngines vendor, with a flag for
 * whether the engine changed.
 */
using System;

namespace DaldaLor.Code.NewModels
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
