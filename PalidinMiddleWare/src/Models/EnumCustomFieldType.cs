/*
 * Character class allowed in a custom field, with None as zero.
 */
namespace PalidinMiddleWare.Models
{
    public enum EnumCustomFieldType
    {
        None = 0,
        Numeric = 1,
        Alphabetic = 2,
        AlphaNumeric = 3
    }
}
