/*
 * Pairs a Sex enum value with the data source it was read from, so values taken from different
 * sources can be held side by side.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class DocumentSex
    {
        [DataMember]
        public DataSource DataSource { get; set; }
        [DataMember]
        public Sex Sex { get; set; }

        public DocumentSex() { }

        public DocumentSex(DataSource dataSource, Sex sex)
        {
            // Set Calsses Property Values
            DataSource = dataSource;
            Sex = sex;
        }
    }
}
