using System;

namespace DaldaLor.Code.Entities
{
    /// <summary>
    /// Object representation of Ticket Table
    /// </summary>
    internal class TicketModel
    {
        /// <summary>
        /// Gets or sets Ticket Id
        /// </summary>
        public Guid TicketId { get; set; }

        /// <summary>
        /// Gets or sets Tenant Id
        /// </summary>
        public Guid TenantId { get; set; }

        /// <summary>
        /// Gets or sets Palidin Unit Key
        /// </summary>
        public Guid PalidinUnitKey { get; set; }

        /// <summary>
        /// Gets or sets Customer Email
        /// </summary>
        public string CustomerEmail { get; set; }

        /// <summary>
        /// Gets or sets Doc Auth Lic
        /// </summary>
        public string DocAuthLicense { get; set; }

        /// <summary>
        /// Gets or sets Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets Palidin Verions
        /// </summary>
        public string PalidinVersion { get; set; }

        /// <summary>
        /// Gets or sets Doc Auth Version
        /// </summary>
        public string DocAuthVersion { get; set; }

        /// <summary>
        /// Gets or sets Doc Auth version
        /// </summary>
        public string DocAuthLibrary { get; set; }

        /// <summary>
        /// Gets or sets Palidin Logs
        /// </summary>
        public string PalidinLogs { get; set; }

        /// <summary>
        /// Gets or sets Doc Auth Eng Logs
        /// </summary>
        public string DocAuthEngLogs { get; set; }

        /// <summary>
        /// Gets or sets Machine Name
        /// </summary>
        public string MachineName { get; set; }

        /// <summary>
        /// Gets or sets First Name
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets Last Name
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets Phone Number
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets License Exp Date
        /// </summary>
        public string LicenseExpDate { get; set; }

        /// <summary>
        /// Gets or sets Ticket Creation Date
        /// </summary>
        public DateTime TicketCreationDate { get; set; }

        /// <summary>
        /// Gets or sets Palidin Logs Zip File
        /// </summary>
        public Byte[] PalidinLogsZip { get; set; }

        /// <summary>
        /// Gets or sets Dox Auth Engine Zip FIle
        /// </summary>
        public Byte[] DocAuthEngZip { get; set; }

        /// <summary>
        /// Gets or sets Case Type
        /// </summary>
        public string Casetype { get; set; }

        /// <summary>
        /// Gets or sets Serial Number
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
