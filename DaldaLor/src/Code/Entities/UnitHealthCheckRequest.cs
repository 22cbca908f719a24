using System;

namespace DaldaLor.Code.Entities
{
    /// <summary>
    /// Class for Serialization/Deserialization of Unit Health Check
    /// </summary>
    public class UnitHealthCheckRequest
    {
        /// <summary>
        /// Gets or sets Unit Id
        /// </summary>
        public Guid UnitId { get; set; }

        /// <summary>
        /// Gets or sets PDVersion
        /// </summary>
        public string PDVersion { get; set; }

        /// <summary>
        /// Gets or sets Acuant Version
        /// </summary>
        public string AcuantVersion { get; set; }

        /// <summary>
        /// Gets or sets Acuant Lib Version
        /// </summary>
        public string AcuantLibVersion { get; set; }

        /// <summary>
        /// Gets or sets AWS Log Group Name
        /// </summary>
        public string AWSLogGroupName { get; set; }

        /// <summary>
        /// Gets or sets Life Span Counter
        /// </summary>
        public int LifeSpanCounter { get; set; }

        /// <summary>
        /// Gets or sets Last Health Check Attempt
        /// </summary>
        public DateTime? LastHealthCheckAttempt { get; set; }

        /// <summary>
        /// Gets or sets Settings FileId
        /// </summary>
        public string SettingsFileId { get; set; }

        /// <summary>
        /// Gets or sets Acuant Lic Key
        /// </summary>
        public string AcuantLicenseKey { get; set; }

        /// <summary>
        /// Gets or sets Auto Update Stats
        /// </summary>
        public bool? AutoUpdateStatus { get; set; }

        /// <summary>
        /// Gets or sets Acuant License Expiration Date
        /// </summary>
        public DateTime? AcuantLicenseExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the Doc Engine
        /// </summary>
        public string DocEngine { get; set; }


        /// <summary>
        /// Gets or sets Scanner Serial Number
        /// </summary>
        public string ScannerSerialNumber { get; set; }
    }
}
