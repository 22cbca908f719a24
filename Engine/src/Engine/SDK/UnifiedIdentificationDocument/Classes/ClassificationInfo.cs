/*
 * Holds the classification result for a scanned document as serializable properties: the matched
 * document type, issuing country and state or province with their codes, class, series, age
 * restriction and REAL ID flag. It has no logic beyond ToString.
 */
using System;
using System.Runtime.Serialization;
using Engine.SDK.Interfaces;
using Engine.SDK.UnifiedIdentificationDocument.Enums;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class ClassificationInfo
    {
        [DataMember]
        public int DocumentTypeID { get; set; }

        [DataMember]
        public DocumentSpecification DocumentSpecification { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public string StateProvince { get; set; }

        [DataMember]
        public string StateProvinceCode { get; set; }

        [DataMember]
        public DocumentClassCode ClassCode { get; set; }

        [DataMember]
        public DocumentClassName ClassName { get; set; }

        [DataMember]
        public string Series { get; set; }

        [DataMember]
        public string DocumentTypeName { get; set; }

        [DataMember]
        public AgeRestriction AgeRestriction { get; set; }

        [DataMember]
        public bool RealIDCompliant { get; set; }

        [DataMember]
        public string AsString { get; set; }

        /// <summary>
        /// Returns AsString as stored, so it is null until a caller sets it and does not change
        /// when the other properties change.
        /// </summary>
        public override string ToString()
        {
            return AsString;
        }
    }
}
