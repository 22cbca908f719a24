/*
 * History detail levels, implicitly numbered Count 0, Basic 1, Detailed 2.
 */
namespace PalidinMiddleWare.Models
{
    public enum HistoryLevel
    {
        Count,
        Basic,
        Detailed
    }
}
