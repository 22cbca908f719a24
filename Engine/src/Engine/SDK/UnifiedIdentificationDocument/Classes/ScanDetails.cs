/*
 * Records metadata for one scan run: its identifier, start time, engine and library version
 * strings, and two duplex settings.
 */
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class ScanDetails
    {

        [DataMember]
        public Guid ScanID { get; set; }
        [DataMember]
        public DateTime ScanStarted { get; set; }
        [DataMember]
        public string EngineVersion { get; set; }
        [DataMember]
        public string LibraryVersion { get; set; }
        /// <summary>
        /// Both duplex flags are nullable, so an unset value stays distinct from false through
        /// serialization.
        /// </summary>
        [DataMember]
        public bool? DuplexModeEnabled { get; set; }
        [DataMember]
        public bool? DuplexForPassports { get; set; }

        public ScanDetails() { }

        public ScanDetails(Guid scanID, DateTime scanStarted, string engineVersion, string libraryVersion, bool? duplexModeEnabled, bool? duplexForPassports)
        {
            // Set Calsses Property Values
            ScanID = scanID;
            ScanStarted = scanStarted;
            EngineVersion = engineVersion;
            LibraryVersion = libraryVersion;
            DuplexModeEnabled = duplexModeEnabled;
            DuplexForPassports = duplexForPassports;
        }
    }
}
