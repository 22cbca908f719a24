/*
 * Pairs a document number with the data source it was read from; the number is a string, so
 * leading zeros and letters are kept as read.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class DocumentNumber
    {
        [DataMember]
        public DataSource DataSource { get; set; }
        [DataMember]
        public string Number { get; set; }

        public DocumentNumber() { }

        public DocumentNumber(DataSource dataSource, string number)
        {
            // Set Calsses Property Values
            DataSource = dataSource;
            Number = number;
        }
    }
}
