/*
 * Document engine vendors, numbered 0 to 4, used as request and response Vendor.
 */
namespace PalidinUpdaterManager.Models
{
    public enum DocEngines
    {
        ACUANT = 0,
        REGULA = 1,
        VERIDOCS = 2,
        IDSCAN = 3,
        ID = 4,
    }
}
