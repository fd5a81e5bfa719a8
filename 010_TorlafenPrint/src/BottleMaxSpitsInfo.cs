/*
 * Computes a bottle's full-capacity spit count from its bits at full and its spits per bit.
 */
namespace Torlafen.Print
{
    using System;

    public record BottleMaxSpitsInfo
    {
        public const long MILLION = 1000000;

        public const long BILLION = MILLION * 1000;

        public BottleMaxSpitsInfo(byte spitsPerBitCount, byte bitsAtFull)
        {
            this.SpitsPerBitCount = spitsPerBitCount;
            this.BitsAtFull = bitsAtFull;
        }

        public byte SpitsPerBitCount { get; }

        public byte BitsAtFull { get; }

        public long GetMaxSpits(bool isFirstTank)
        {
            // For example, 30 bits times 10 spits per bit times a million gives 300 million, and a
            // first tank gets five sixths of that, 250 million; both factors are bytes, so the
            // product stays well inside long range.
            var maxSpits = this.BitsAtFull * this.SpitsPerBitCount * MILLION;
            maxSpits = isFirstTank ? (long)Math.Round(5L * maxSpits / 6d) : maxSpits;

            // No max value, so pretend we have 15 billion remaining.
            if (maxSpits == 0)
            {
                return 15 * BILLION;
            }

            return maxSpits;
        }
    }
}
