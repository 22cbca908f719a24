using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class SampleCollectionSettings
    {
        /// <summary>
        /// Both lists start empty so that a default instance can be added to without null checks.
        /// </summary>
        [DataMember]
        public List<AdditionalSampleDetail> AdditionalSampleDetails { get; set; } = new List<AdditionalSampleDetail>();

        [DataMember]
        public List<SampleKeySetting> SampleKeySettings { get; set; } = new List<SampleKeySetting>();

        /***** Constructor declarations. *****/
        public SampleCollectionSettings() { }

        /// <summary>
        /// Passing null for additionalSampleDetails replaces the empty list with null; a null
        /// sampleKeySettings, including the default, leaves an empty list.
        /// </summary>
        public SampleCollectionSettings(List<AdditionalSampleDetail> additionalSampleDetails,
            List<SampleKeySetting> sampleKeySettings = null)
        {
            AdditionalSampleDetails = additionalSampleDetails;
            SampleKeySettings = sampleKeySettings ?? new List<SampleKeySetting>();
        }
    }
}
