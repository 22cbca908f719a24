/*
 * A data-contract entry naming one element identifier and whether it is enabled.
 * MdlConfiguration.Clone copies both values.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Engine.SDK.DigitalID
{
    [Serializable]
    [DataContract]
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class MdlField
    {
        [DataMember]
        public string ElementIdentifier { get; set; }
        [DataMember]
        public bool Enabled { get; set; } 
    }
}
