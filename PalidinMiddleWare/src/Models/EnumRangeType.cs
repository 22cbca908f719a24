/*
 * Time range units, implicitly numbered from Days 0 to Years 3.
 */
namespace PalidinMiddleWare.Models
{
    public enum EnumRangeType
    {
        Days,
        Weeks,
        Months,
        Years
    }
}
