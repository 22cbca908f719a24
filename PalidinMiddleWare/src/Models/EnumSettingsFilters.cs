/*
 * Flags settings filter: each member is one bit, so filters combine with OR.
 */
using System;

namespace PalidinMiddleWare.Models
{
    [Flags]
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
