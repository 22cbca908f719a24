/*
 * Shares one CensorImageModel and an ID type string process-wide through static properties.
 */
namespace DaldaLor.Code.NewModels
{
    public static class RedactionHelper
    {
        public static CensorImageModel Coordinates { get; set; }
        public static string IdTypeString { get; set; }
    }

}
