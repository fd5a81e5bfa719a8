/*
 * Builds a version-plus-date pair either from text with a caller-supplied date format, or from
 * binary-coded-decimal byte fields where two version bytes and three date bytes decode to digit
 * groups separated by spaces. Both paths return an empty Version with the default date when an
 * input is missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Torlafen.Print
{
    public record DatedVersion(Version Version, DateTime Date)
    {
        public static DatedVersion ParseString(string versionString, string dateString, string dateFormat)
        {
            if (string.IsNullOrEmpty(versionString) || string.IsNullOrEmpty(dateString))
                return new(new(), default);

            var version = Version.Parse(versionString);
            var releaseDate = DateTime.ParseExact(dateString, dateFormat, CultureInfo.InvariantCulture);
            return new(version, releaseDate);
        }

        /// <summary>
        /// Used for parsing the BCD fields of the firmware/flash file.
        /// </summary>
        public static DatedVersion FromBCDValues(IEnumerable<byte> version, IEnumerable<byte> date)
        {
            if (version is null || date is null)
                return new(new(), default);

            var versionBCD = BinaryCodedDecimalString.FromBytes(version.Take(2));
            var dateBCD = BinaryCodedDecimalString.FromBytes(date.Take(3));

            var versionString = versionBCD.Decoded.Replace(' ', '.');
            var dateString = dateBCD.Decoded.Replace(' ', '/');

            // If the first decoded character is not a digit, it is dropped and ".9" is appended as
            // an extra version component.
            if (!char.IsDigit(versionString.First()))
            {
                versionString = versionString.Substring(1) + ".9";
            }

            // The date bytes must decode to month, day and two-digit year in that order, otherwise
            // ParseExact throws.
            return new(Version.Parse(versionString), DateTime.ParseExact(dateString, "MM/dd/yy", CultureInfo.InvariantCulture));
        }
    }
}
