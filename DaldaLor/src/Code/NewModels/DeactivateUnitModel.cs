/*
 * Carries a purge date and the billing group, organization and location names, all as strings.
 */
namespace DaldaLor.Code.NewModels
{
    public class DeactivateUnitModel
    {
        public string purgeDate { get; set; }
        public string billingGroupName { get; set; }
        public string organizationName { get; set; }
        public string locationName { get; set; }
    }
}
