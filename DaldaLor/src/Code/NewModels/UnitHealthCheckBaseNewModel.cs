/*
 * Status snapshot for one unit: its version, optional device profile, engine and library versions,
 * scan count as a string, last check-in time, nullable auto-update flag and scanner serial number.
 */
using System;

namespace DaldaLor.Code.NewModels
{
    public class UnitHealthCheckBaseNewModel
    {
        public Guid UnitId { get; set; }
        public string UnitVersion { get; set; }
        public Guid? DeviceProfileId { get; set; }
        public string EngineVersion { get; set; }
        public string LibraryVersion { get; set; }
        public string ScanCount { get; set; }
        public DateTime LastCheckIn { get; set; }
        public bool? AutoupdatesEnabled { get; set; }
        public string ScannerSerialnumber { get; set; }
    }
}
