/*
 * Pairs a key type with a settings string meant to hold JSON; the string is stored as given and is
 * not parsed or checked here.
 */
using System;
using System.Runtime.Serialization;
using Engine.SDK.UnifiedIdentificationDocument.Enums;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class SampleKeySetting
    {
        [DataMember]
        public string KeyType { get; set; }

        [DataMember]
        public string JsonSettings { get; set; }

        public SampleKeySetting() { }
        /// <summary>
        /// Assigns both values without validation.
        /// </summary>
        public SampleKeySetting(string keyType, string jsonSettings)
        {
            this.KeyType = keyType;
            this.JsonSettings = jsonSettings;
        }
    }
}
