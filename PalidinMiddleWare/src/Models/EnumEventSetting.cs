/*
 * Three event kinds, implicitly numbered Inserted 0, Classified 1, Completed 2.
 */
namespace PalidinMiddleWare.Models
{
    public enum EnumEventSetting
    {
        Inserted,
        Classified,
        Completed
    }
}
