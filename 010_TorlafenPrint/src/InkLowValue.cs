/*
 * Stores an ink-low threshold with its 16-bit encoding, the value divided by 0x40000 with the
 * fraction truncated; a quotient outside the ushort range throws.
 */
using System;

namespace Torlafen.Print
{
    public record InkLowValue
    {
        public InkLowValue(long value)
        {
            Decoded = value;
            Encoded = Convert.ToUInt16(value / Ratio);
        }

        private static int Ratio { get; } = 0x40000;

        public long Decoded { get; }

        public ushort Encoded { get; }
    }
}
