/*
 * Turns a build year, month and printer number into a ten-digit serial string and back, and packs
 * the same fields into a hardware address. Parse rebuilds the object through the constructor, and
 * DeriveMac throws on the same ranges that CanDeriveMac reports. A leading 9 marks a dummy serial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Torlafen.Print
{
    public class SemanticSerialNumber
    {
        public SemanticSerialNumber(int year, int month, int printerNumber, bool isDummy)
        {
            if (!IsDateValid(year, month))
                throw new ArgumentOutOfRangeException("Year and month must represent a valid time");

            Year = year;
            Month = month;
            PrinterNumber = printerNumber;

            // Drops the year's second digit, so 2021 becomes "221"; Parse puts a 0 back in that
            // place.
            string yearValue = year.ToString().Remove(1, 1);

            if (isDummy)
            {
                // A dummy keeps only the last two year digits behind a 9, so 2021 becomes "921".
                yearValue = "9" + yearValue.Substring(1);
            }

            // For example, year 2021, month 3 and printer 42 give "2210300042".
            Value = yearValue + month.ToString("D2") + printerNumber.ToString("D5");
        }

        public bool IsDummy => Value.First() == '9';
        public int Month { get; }
        public int PrinterNumber { get; }
        public string Value { get; }
        public int Year { get; }

        public static bool IsValid(string value)
        {
            // Only the ten-digit form is checked here; the date is checked when Parse builds the
            // object.
            return value.Length == 10 && value.All(c => Char.IsDigit(c));
        }

        public static SemanticSerialNumber Parse(string value)
        {
            bool isDummy = false;
            // A dummy prefix is read back as a 2, so a dummy's year always parses as 2xxx.
            if (value.First() == '9')
            {
                isDummy = true;
                value = "2" + value.Substring(1);
            }

            int year = int.Parse(value.Substring(0, 3).Insert(1, "0"));
            int month = int.Parse(value.Substring(3, 2));
            int printerNumber = int.Parse(value.Substring(5, 5));

            return new SemanticSerialNumber(year, month, printerNumber, isDummy);
        }

        public bool CanDeriveMac()
        {
            var yearBits = Year - 2018;

            return yearBits >= 0 && yearBits < 32
                && Month >= 1 && Month <= 12
                && PrinterNumber < 32768;
        }

        public MacAddress DeriveMac()
        {
            var yearBits = Year - 2018;
            if (yearBits < 0 || yearBits >= 32)
            {
                throw new ArgumentException($"MAC address has 5 bits available. Cannot set earlier than 2018 or later than 31 years after 2018. [SerialYear: {Year}] [DerivedBits: {yearBits}]");
            }

            if (Month > 12 || Month < 1)
            {
                throw new ArgumentException($"Month was out of bounds. [SerialMonth: {Month}]");
            }

            if (PrinterNumber >= 32768)
            {
                throw new ArgumentException($"Printer number was out of bounds. [SerialValue: {PrinterNumber}]");
            }

            // The year offset goes above bit 19, the month into bits 15 to 18 and the printer
            // number below them, so 2021, month 3 and printer 42 give 0x19802A.
            var bigendian = yearBits << 19 | Month << 15 | PrinterNumber;

            byte[] arr = BitConverter.GetBytes(bigendian);

            // On a little-endian host arr[0] is the low byte, so the low three bytes are written
            // high byte first: 0x19, 0x80, 0x2A after the fixed prefix.
            return new MacAddress(172, 139, 156, arr[2], arr[1], arr[0]);
        }

        private static bool IsDateValid(int year, int month)
        {
            try
            {
                // DateTime throws for years outside 1 to 9999 or months outside 1 to 12.
                new DateTime(year, month, 1);
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }
    }
}
