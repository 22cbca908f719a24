using System;
using Newtonsoft.Json;

namespace DaldaLor.Code.Entities
{
    /// <summary>
    /// License Repair Response
    /// </summary>
    public class LicenseRepairResponse
    {
        /// <summary>
        /// tenant ID
        /// </summary>
        public Guid TenantId { get; set; }
    }
}
