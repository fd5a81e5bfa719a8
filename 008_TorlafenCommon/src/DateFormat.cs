/*
 * Lists a culture's short-date patterns, format character 'd', and tests whether a given pattern
 * is among them by exact, case-sensitive string match.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Torlafen.Common
{
    internal static class DateFormat
    {
        public static bool Contains(string cultureName, string value)
        {
            return Formats(cultureName).Contains(value);
        }

        public static IList<string> Formats(string cultureName)
        {
            // CreateSpecificCulture throws CultureNotFoundException for an unknown culture name.
            var cultureInfo = CultureInfo.CreateSpecificCulture(cultureName);
            return cultureInfo.DateTimeFormat.GetAllDateTimePatterns('d');
        }
    }
}
