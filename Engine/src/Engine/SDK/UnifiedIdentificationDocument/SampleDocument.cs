/*
 * Carries a sample file's raw bytes together with the Guid of the scan they belong to, as a plain
 * data contract.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using Engine.SDK.Interfaces;
using Engine.SDK.UnifiedIdentificationDocument.Classes;
using Engine.SDK.UnifiedIdentificationDocument.Classes.Tests;
using Engine.SDK.UnifiedIdentificationDocument.Enums;

namespace Engine.SDK.UnifiedIdentificationDocument
{
    [Serializable]
    [DataContract]
    public class SampleDocument
    {
        [DataMember]
        public Guid ScanID { get; set; }

        [DataMember]
        public byte[] SampleFileData { get; set; }
    }
}
