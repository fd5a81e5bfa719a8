/*
 * Holds a byte sequence as a string of lowercase hex pairs and parses that string back into bytes.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Torlafen.Print
{
    public record BinaryCodedDecimalString
    {
        private readonly string value;

        internal BinaryCodedDecimalString(string value) => this.value = value;

        public string Decoded => this.value;

        /// <summary>
        /// Splits on single spaces and parses each piece as hex, so Decoded must hold
        /// space-separated hex values. A piece that is not hex throws FormatException.
        /// </summary>
        public IEnumerable<byte> EncodeBytes() =>
            Decoded
            .Split(' ')
            .Select(s => byte.Parse(s, NumberStyles.HexNumber));

        public static BinaryCodedDecimalString FromBytes(IEnumerable<byte> bytes)
        {
            // A null input gives an empty value instead of an exception. Otherwise each byte
            // becomes two lowercase hex digits, for example 10 becomes "0a".
            if (bytes is null)
                return new BinaryCodedDecimalString("");
            else
                return new BinaryCodedDecimalString(bytes.Select(b => b.ToString("x2")).AggregateString());
        }


    }
}
