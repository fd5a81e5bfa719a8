/*
 * Holds a 16-bit firmware checksum parsed from hexadecimal text, with null or empty text giving
 * zero, and prints it as four uppercase hex digits.
 */
using System.Globalization;

namespace Torlafen.Print
{
    public record FirmwareChecksum(ushort ChecksumValue)
    {
        public static FirmwareChecksum Parse(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return new(0);

            return new(ushort.Parse(value, NumberStyles.HexNumber));
        }

        public string StringValue => ChecksumValue.ToString("X4");

        public override string ToString()
        {
            return StringValue;
        }
    }
}
