/*
 * Kinds of dependency file a response can describe; NONE is -1.
 */
namespace PalidinUpdaterManager.Models
{
    public enum DependencyType
    {
        NONE = -1,
        DRIVERS = 0,
        ENGINE = 1,
        LIBRARY = 2,
    }
}
