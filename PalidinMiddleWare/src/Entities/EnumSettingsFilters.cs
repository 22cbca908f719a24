/*
 * Settings filter values as powers of two, combinable bitwise; zero means None.
 */
using System.Security.Policy;

namespace PalidinMiddleWare.Entities
{
    public enum EnumSettingsFilters
    {
        None = 0,
        UnClassified = 1,
        Generic = 2,
        FailedResult = 4,
        AttentionResult = 8,
        PassResult = 16
    }
}
