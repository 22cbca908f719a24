/*
 * Holds a person's name as read from one data source. The name is kept both as a full string and
 * split into prefix, first, middle, last and suffix parts, together with the language of the text.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Name
    {

        [DataMember]
        public DataSource DataSource { get; set; }
        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string Prefix { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string Suffix { get; set; }
        [DataMember]
        public string Language { get; set; }

        public Name() { }

        /// <summary>
        /// Every part is stored exactly as given. Nothing builds the parts from FullName or
        /// FullName from the parts, so callers must keep the two consistent.
        /// </summary>
        public Name(DataSource dataSource, string fullName, string prefix, string firstName, string middleName, string lastName, string suffix, string language)
        {
            // Set Calsses Property Values
            DataSource = dataSource;
            FullName = fullName;
            Prefix = prefix;
            FirstName = firstName;
            MiddleName = middleName;
            LastName = lastName;
            Suffix = suffix;
            Language = language;
        }
    }
}
