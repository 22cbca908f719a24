/*
 * Wraps a byte array as a serializable data-contract object; DocumentImage derives from it and
 * passes its image bytes through the data constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class DocumentBinary
    {

        [DataMember]
        public byte[] Data { get; set; }

        public DocumentBinary() { }

        public DocumentBinary(byte[] data)
        {
            // Set Calsses Property Values
            Data = data;
        }
    }
}
