/*
 * Turns loosely formatted date text into a partial date in which the month, day and year may each
 * be missing. The free-form Parse overloads test the trimmed string against regex shapes in a
 * fixed order and pick a parsing strategy for each shape; month-and-year shapes keep no day. The
 * format-string overloads parse exactly. A failed parse does not throw but yields a Date with all
 * three parts null. ToString and ToDateTime rebuild output from whichever parts are present.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Engine.SDK.Helpers
{
    internal class Date
    {
        /// <summary>
        /// The constructor is private, so instances come only from the Parse methods. These set
        /// either all three parts, month and year, or none.
        /// </summary>
        private Date(int? month, int? day, int? year)
        {
            Day = day;
            Month = month;
            Year = year;
        }

        #region Static Helpers

        private static Regex _invalidChars = new Regex(@"[^\d\-\/|\.]");
        private static Regex _nonDigit = new Regex(@"\D");
        /// <summary>
        /// Matches a dash, slash or dot. Each one is replaced by a slash before the exact
        /// dd/MM/yyyy attempt.
        /// </summary>
        private static Regex _separators = new Regex(@"[\-\/\.]");

        //dateFormat: dd dd dddd or dd/mm/yyyy
        private static Regex _dateFormat_DD_DD_DDDD =
            new Regex(@"\A\d{1,2}\s*(\-|\/|\.)\s*\d{1,2}\s*(\-|\/|\.)\s*\d{4}$");

        //dateFormat: dd dd dd or dd/mm/yy
        private static Regex _dateFormat_DD_DD_DD =
            new Regex(@"\A\d{1,2}\s*(\-|\/|\.)\s*\d{1,2}\s*(\-|\/|\.)\s*\d{2}$");

        //dateFormat: dd dddd or mm/yyyy
        private static Regex _dateFormat_DD_DDDD = new Regex(@"\A\d{1,2}\s*(\-|\/|\.)\s*\d{4}$");

        //dateFormat: dddd dd or dddd/mm
        private static Regex _dateFormat_DDDD_DD = new Regex(@"\A\d{4}\s*(\-|\/|\.)\s*\d{1,2}$");

        //dateFormat: dddd dd dd or dddd/mm/dd
        private static Regex _dateFormat_DDDD_DD_DD =
            new Regex(@"\A\d{4}\s*(\-|\/|\.)\s*\d{1,2}\s*(\-|\/|\.)\s*\d{1,2}$");

        /// <summary>
        /// Matches a one- or two-digit group, a separator, then five or six digits, such as
        /// "05-032020", where the second separator is missing.
        /// </summary>
        private static Regex _dateMalformed_DD_DDDDDD =
            new Regex(@"\A\d{1,2}\s*(\-|\/|\.)\s*\d{5,6}$");

        //dateFormat: dd MMM AAAA
        private static Regex _dataFormat_DD_AAA_DDDD =
            new Regex(@"\A\d{2}\s*[A-Za-z]{3,4}\s*\d{2,4}$");

        /// <summary>
        /// Matches letters followed by a two- to four-digit year, such as "March 2020".
        /// </summary>
        private static Regex _dataFormat_Aaa_DDDD = new Regex(@"\A[A-Za-z]+\s*\d{2,4}$");

        /// <summary>
        /// The shapes are tested as one if/else chain, so only the first matching shape's strategy
        /// runs. If that parse fails, the result is all-null and no other shape is tried.
        /// </summary>
        internal static Date Parse(string str)
        {
            if (str == null)
                return new Date(null, null, null);

            str = str.Trim();

            // Null, empty and whitespace-only input all give the all-null Date.
            if (string.IsNullOrWhiteSpace(str))
                return new Date(null, null, null);

            DateTime dt;

            if (_dateFormat_DD_DD_DD.IsMatch(str)
                || _dateFormat_DD_DD_DDDD.IsMatch(str)
                || _dateFormat_DDDD_DD_DD.IsMatch(str))
            {
                // In a format string the slash stands for the culture's date separator. Under a
                // culture that uses a slash, "05-03-2020" becomes "05/03/2020" and reads as day 5,
                // month 3, year 2020.
                if (
                    DateTime.TryParseExact(_separators.Replace(str, "/"), "dd/MM/yyyy",
                        CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
                // This is the fallback for strings the exact pattern rejects, such as the
                // year-first "2020.03.05"; field order then follows the current culture.
                if (DateTime.TryParse(str, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
            }
            else if (_dataFormat_DD_AAA_DDDD.IsMatch(str))
            {
                // Full month-name forms are tried before abbreviated ones, and four-digit years
                // before two-digit ones.
                if (DateTime.TryParseExact(str, "ddMMMMyyyy", CultureInfo.CurrentCulture,
                    DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
                if (DateTime.TryParseExact(str, "ddMMMyyyy", CultureInfo.CurrentCulture,
                    DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
                if (DateTime.TryParseExact(str, "ddMMMMyy", CultureInfo.CurrentCulture,
                    DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
                if (DateTime.TryParseExact(str, "ddMMMyy", CultureInfo.CurrentCulture,
                    DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
            }
            else if (_dataFormat_Aaa_DDDD.IsMatch(str))
            {
                // Parses with the current culture. The day that TryParse supplies is dropped,
                // keeping only the month and year.
                if (DateTime.TryParse(str, out dt))
                {
                    return new Date(dt.Month, null, dt.Year);
                }
            }
            else if (_dateFormat_DD_DDDD.IsMatch(str))
            {
                // Month-first "03/2020" gives Month 3, Year 2020 and no day. This shape is tested
                // before the year-first one.
                if (DateTime.TryParse(str, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, null, dt.Year);
                }
            }
            else if (_dateFormat_DDDD_DD.IsMatch(str))
            {
                if (DateTime.TryParse(str, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, null, dt.Year);
                }
            }
            else if (_dateMalformed_DD_DDDDDD.IsMatch(str))
            {
                // Index 5 falls after two digits, one separator and two more digits, so
                // "05-032020" becomes "05-03-2020".
                str = str.Insert(5, "-");

                if (DateTime.TryParse(str, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
            }
            else
            {
                // Strings that matched no shape go to the current culture's general parser, which
                // keeps all three parts on success.
                if (DateTime.TryParse(str, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
            }

            return new Date(null, null, null);
        }

        /// <summary>
        /// Uses the same shape chain as Parse(string), but every attempt uses the given provider.
        /// Numeric three-part strings skip the exact dd/MM/yyyy step, so the provider alone decides
        /// field order.
        /// </summary>
        internal static Date Parse(string str, IFormatProvider formatProvider)
        {
            if (str == null)
                return new Date(null, null, null);

            // A null provider falls back to the current-culture overload, including its exact
            // dd/MM/yyyy attempt.
            if (formatProvider == null)
                return Parse(str);

            str = str.Trim();
            if (string.IsNullOrWhiteSpace(str))
                return new Date(null, null, null);

            DateTime dt;

            if (_dateFormat_DD_DD_DD.IsMatch(str)
                || _dateFormat_DD_DD_DDDD.IsMatch(str)
                || _dateFormat_DDDD_DD_DD.IsMatch(str))
            {
                if (DateTime.TryParse(str, formatProvider, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
            }
            else if (_dataFormat_DD_AAA_DDDD.IsMatch(str))
            {
                if (DateTime.TryParseExact(str, "ddMMMMyyyy", formatProvider,
                    DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
                if (DateTime.TryParseExact(str, "ddMMMyyyy", formatProvider,
                    DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
                if (DateTime.TryParseExact(str, "ddMMMMyy", formatProvider,
                    DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
                if (DateTime.TryParseExact(str, "ddMMMyy", formatProvider,
                    DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
            }
            else if (_dataFormat_Aaa_DDDD.IsMatch(str))
            {
                // Unlike the matching branch of the current-culture overload, this one also passes
                // AllowWhiteSpaces.
                if (DateTime.TryParse(str, formatProvider, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, null, dt.Year);
                }
            }
            else if (_dateFormat_DD_DDDD.IsMatch(str))
            {
                if (DateTime.TryParse(str, formatProvider, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, null, dt.Year);
                }
            }
            else if (_dateFormat_DDDD_DD.IsMatch(str))
            {
                if (DateTime.TryParse(str, formatProvider, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, null, dt.Year);
                }
            }
            else if (_dateMalformed_DD_DDDDDD.IsMatch(str))
            {
                str = str.Insert(5, "-");

                if (DateTime.TryParse(str, formatProvider, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
            }
            else
            {
                if (DateTime.TryParse(str, formatProvider, DateTimeStyles.AllowWhiteSpaces, out dt))
                {
                    return new Date(dt.Month, dt.Day, dt.Year);
                }
            }

            return new Date(null, null, null);
        }

        #endregion

        /// <summary>
        /// True only when all three parts are missing; a month-and-year date does not count as
        /// null.
        /// </summary>
        internal bool IsNull()
        {
            return !Day.HasValue && !Month.HasValue && !Year.HasValue;
        }

        internal void AddYears(int years)
        {
            if (Year.HasValue)
            {
                Year += years;
                // Keeps the day valid in the new year: 29 Feb 2020 plus one year becomes 28 Feb
                // 2021. Nothing changes when Year is missing.
                if (Month.HasValue && Day.HasValue && Day.Value > LastDayOfMonth(Year.Value, Month.Value))
                {
                    Day = LastDayOfMonth(Year.Value, Month.Value);
                }
            }
        }

        /// <summary>
        /// Exact parse against one format in the current culture. DateTimeStyles.None means
        /// surrounding whitespace makes it fail, and a failure gives the all-null Date.
        /// </summary>
        internal static Date Parse(string str, string format)
        {
            DateTime dt;

            if (DateTime.TryParseExact(str, format, CultureInfo.CurrentCulture,
                DateTimeStyles.None,out dt))
            {
                return new Date(dt.Month, dt.Day, dt.Year);
            }

            return new Date(null, null, null);
        }

        /// <summary>
        /// Same as the overload above, but with a caller-supplied provider.
        /// </summary>
        internal static Date Parse(string str, IFormatProvider formatProvider, string format)
        {
            DateTime dt;

            if (DateTime.TryParseExact(str, format, formatProvider,
                DateTimeStyles.None, out dt))
            {
                return new Date(dt.Month, dt.Day, dt.Year);
            }

            return new Date(null, null, null);
        }        

        /// <summary>
        /// February depends on the leap-year rule, so 2020 gives 29 and 2021 gives 28. Any month
        /// not listed, including values outside 1 to 12, gives 30.
        /// </summary>
        internal int LastDayOfMonth(int year, int month)
        {
            switch (month)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12: return 31;
                case 2: return DateTime.IsLeapYear(year) ? 29 : 28;
                default: return 30;
            }
        }

        #region Properties

        internal int? Day { get; private set; }
        internal int? Month { get; private set; }
        internal int? Year { get; private set; }

        #endregion

        #region Overrides

        public override string ToString()
        {
            if (Year != null && Month != null && Day != null)
            {
                // The "d" pattern is the current culture's short date, so 5 March 2020 prints as
                // "3/5/2020" under en-US.
                var dt = new DateTime(Year.Value, Month.Value, Day.Value);

                return dt.ToString("d");
            }

            if (Year != null && Month != null)
            {
                // Month and year without a day print as "3/2020", month first, whatever the
                // culture.
                return string.Format("{0}/{1}", Month.Value, Year.Value);
            }

            if (Month != null && Day != null)
            {
                return string.Format("{0}/{1}", Month.Value, Day.Value);
            }

            // Other combinations, such as a year alone, give an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Needs a month plus either a year or a day; otherwise it returns null. ToDateTime fills
        /// in the missing parts before formatting.
        /// </summary>
        internal string ToString(string format)
        {
            if (Month != null
                && (Year != null || Day != null))
            {
                DateTime dt = ToDateTime();

                return dt.ToString(format);
            }

            return null;
        }

        internal DateTime ToDateTime()
        {
            if (Year != null && Month != null && Day != null)
            {
                return new DateTime(Year.Value, Month.Value, Day.Value);
            }

            if (Year != null && Month != null)
            {
                // A missing day becomes the 1st, so March 2020 converts to 1 March 2020.
                return new DateTime(Year.Value, Month.Value, 1);
            }

            if (Month != null && Day != null)
            {
                // A missing year takes the current year from the system clock.
                return new DateTime(DateTime.Now.Year, Month.Value, Day.Value);
            }

            // When no usable parts are present, the result is default(DateTime), which is 1
            // January 0001.
            return new DateTime();
        }

        #endregion
    }
}
