/*
 * Shared defaults: UTF-8 for text on both pipe ends, and ISO dates with Unspecified time-zone
 * handling for every serialized call.
 */
using Newtonsoft.Json;
using System.Text;

namespace ELDAVAN
{
    internal static class ELDAVAN_Defaults
    {
        public static readonly Encoding DefaultEncoding = Encoding.UTF8;
        public static readonly JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings()
        {
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            DateTimeZoneHandling = DateTimeZoneHandling.Unspecified
        };
    }
}
