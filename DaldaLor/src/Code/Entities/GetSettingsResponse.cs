using System;

namespace DaldaLor.Code.Entities
{
    /// <summary>
    /// Get Unit Settings Response
    /// </summary>
    public class GetSettingsResponse
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// JSON settings representation
        /// </summary>
        public string JSON { get; set; }

        /// <summary>
        /// Date Assigned
        /// </summary>
        public DateTime? DateAssigned { get; set; }

    }
}
