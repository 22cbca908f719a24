/*
 * Holds one named extra sample value, as text, bytes or both. It is serialized through the data
 * contract with reference tracking, so a shared instance keeps its identity.
 */
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class AdditionalSampleDetail
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public byte[] BinaryData { get; set; }

        /***** Constructor declarations. *****/
        public AdditionalSampleDetail() { }
        /// <summary>
        /// When omitted, Value defaults to an empty string and BinaryData to null.
        /// </summary>
        public AdditionalSampleDetail(string name, string value = "", byte[] binaryData = null)
        {
            // Set Calsses Property Values
            Name = name;
            Value = value;
            BinaryData = binaryData;
        }

    }
}
