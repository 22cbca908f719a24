/*
 * Escapes a string so it can be passed as one process command-line argument; null or empty input
 * is returned unchanged.
 */
using System.Text.RegularExpressions;

namespace Engine.SDK.Helpers
{
    internal static class InternalHelpers
    {
        public static string EncodeParameterArgument(this string original)
        {
            if (string.IsNullOrEmpty(original))
                return original;
            // Any n backslashes before a quote become 2n+1 plus the quote, so a"b becomes a\"b;
            // text containing whitespace, such as x y\, is wrapped in quotes with its trailing
            // backslashes doubled, giving "x y\\".
            return Regex.Replace(Regex.Replace(original, @"(\\*)" + "\"", @"$1\$0"), @"^(.*\s.*?)(\\*)$", "\"$1$2$2\"", RegexOptions.Singleline);
        }
    }
}
