/*
 * Holds serializable settings: for each namespace key, the fields and whether each is enabled,
 * plus an age restriction and a preferred engagement mode. Clone returns a copy in which the
 * dictionary, the lists and the fields are all new objects, so editing the copy leaves the source
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Engine.SDK.DigitalID
{
    [Serializable]
    [DataContract]
    public class MdlConfiguration
    {
        [DataMember]
        public Dictionary<string, List<MdlField>> NameSpaces { get; set; }
        /// <summary>
        /// The initializer defaults apply when the object is constructed. DataContract
        /// deserialization skips constructors and initializers, so a member missing from the data
        /// keeps its type's default value.
        /// </summary>
        [DataMember]
        public AgeRestriction AgeRestriction { get; set; } = AgeRestriction.AgeOver21;
        [DataMember]
        public DeviceEngagementMode PreferredDeviceEngagementMode { get; set; } = DeviceEngagementMode.NFC;

        public virtual MdlConfiguration Clone()
        {
            Dictionary<string, List<MdlField>> newNameSpace = new Dictionary<string, List<MdlField>>();

            // A null NameSpaces clones to an empty dictionary rather than null.
            if (NameSpaces != null)
            {
                foreach (var key in NameSpaces.Keys)
                {
                    var fields = new List<MdlField>(NameSpaces[key].Count);
                    foreach (var field in NameSpaces[key])
                    {
                        fields.Add(new MdlField
                        {
                            ElementIdentifier = field.ElementIdentifier,
                            Enabled = field.Enabled
                        });
                    }
                    newNameSpace.Add(key, fields);
                }
            }

            return new MdlConfiguration
            {
                NameSpaces = newNameSpace,
                AgeRestriction = AgeRestriction,
                PreferredDeviceEngagementMode = PreferredDeviceEngagementMode
            };
        }
    }
}
