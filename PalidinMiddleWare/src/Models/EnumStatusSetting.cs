/*
 * Status setting of pass or fail, with None as zero.
 */
namespace PalidinMiddleWare.Models
{
    public enum EnumStatusSetting
    {
        None = 0,
        Pass = 1,
        Fail = 2
    }
}
