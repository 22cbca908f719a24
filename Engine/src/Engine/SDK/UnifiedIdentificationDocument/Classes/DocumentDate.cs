/*
 * Holds a date together with the data source it came from, either as raw text or as a DateTime
 * with a derived text form.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class DocumentDate
    {
        [DataMember]
        public DataSource DataSource { get; set; }
        [DataMember]
        public string DateString { get; set; }
        [DataMember]
        public DateTime Date { get; set; }

        public DocumentDate() { }

        /// <summary>
        /// Only DateString is set here, so Date stays at DateTime.MinValue.
        /// </summary>
        public DocumentDate(DataSource dataSource, string date)
        {
            // Set Calsses Property Values
            DataSource = dataSource;
            DateString = date;
        }

        public DocumentDate(DataSource dataSource, DateTime date)
        {
            // Set Calsses Property Values
            DataSource = dataSource;
            Date = date;
            // The text uses the current culture's short date format, so the same Date can give
            // different strings on different machines.
            DateString = date.ToShortDateString();
        }
    }
}
