/*
 * Holds one postal address from an identification document as plain serializable properties,
 * tagged with the DataSource it came from. The address can be carried both as a single FullAddress
 * string and as separate parts, and nothing in the class keeps the two in agreement.
 */
using System;
using System.Runtime.Serialization;
using Engine.SDK.Interfaces;
using Engine.SDK.UnifiedIdentificationDocument.Enums;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Address
    {
        [DataMember]
        public DataSource DataSource { get; set; }

        [DataMember]
        public string FullAddress { get; set; }

        [DataMember]
        public string Address1 { get; set; }

        [DataMember]
        public string Address2 { get; set; }

        [DataMember]
        public string City { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public string PostalCode { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public string Language { get; set; }

        public Address()
        {
        }


        public Address(DataSource dataSource,
            string fullAddress,
            string address1,
            string address2,
            string city,
            string state,
            string postalCode,
            string country,
            string language)
        {
            this.DataSource = dataSource;
            this.FullAddress = fullAddress;
            this.Address1 = address1;
            this.Address2 = address2;
            this.City = city;
            this.State = state;
            this.PostalCode = postalCode;
            this.Country = country;
            this.Language = language;
        }


    }
}
