/*
 * Describes one scanner: its capabilities, trigger mode and type, plus its display name, serial
 * number and a device GUID.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class ScannerInfo
    {
        [DataMember]
        public ScannerCapabilities Capabilities { get; set; }
        [DataMember]
        public TriggerMode TriggerMode { get; set; }
        [DataMember]
        public ScannerType ScannerType { get; set; }
        [DataMember]
        public string ScannerName { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public Guid DeviceID { get; set; }

        public ScannerInfo() { }

        /// <summary>
        /// All six values are stored exactly as given; nothing here checks the name, the serial
        /// number or the device ID.
        /// </summary>
        public ScannerInfo(ScannerCapabilities capabilities, TriggerMode triggerMode, ScannerType scannerType, string scannerName, string serialNumber, Guid deviceID)
        {
            // Set Calsses Property Values
            Capabilities = capabilities;
            TriggerMode = triggerMode;
            ScannerType = scannerType;
            ScannerName = scannerName;
            SerialNumber = serialNumber;
            DeviceID = deviceID;
        }
    }
}
