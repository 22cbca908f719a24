using System;

namespace DaldaLor.Code.Entities
{
    /// <summary>
    /// Response model to store from UnitLicense
    /// </summary>
    public class UnitLicenseResponseModel
    {
        /// <summary>
        /// Gets or sets the Palidin-UnitId
        /// </summary>
        public Guid PalidinUnitId { get; set; }

        /// <summary>
        /// Gets or sets the Palidin-TenantId
        /// </summary>
        public Guid? TenantId { get; set; }

        /// <summary>
        /// Gets or sets whether DMVCheck is Enabled or not
        /// </summary>
        public bool DMVCheckEnabled { get; set; }

        /// <summary>
        /// Gets or sets the Location Name
        /// </summary>
        public string LocationName { get; set; }

        /// <summary>
        /// Gets or sets the Location Identifier
        /// </summary>
        public Guid? LocationId { get; set; }
    }
}
