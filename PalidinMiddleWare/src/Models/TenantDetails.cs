/*
 * Tenant data: a nullable tenant Guid plus subscription key, edition and enterprise endpoint
 * strings.
 */
using System;

namespace PalidinMiddleWare.Models
{
    public class TenantDetails
    {
        public Guid? TenantId { get; set; }
        public string SubscriptionKey { get; set; }
        public string Edition { get; set; }
        public string EnterpriseEndpoint { get; set; }
    }
}
