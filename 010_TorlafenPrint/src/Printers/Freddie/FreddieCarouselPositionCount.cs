/*
 * Wraps a carousel position count as a byte. Parse accepts only 3, 6 or 12 and throws for anything
 * else, such as Parse(4). The internal constructor skips that check.
 */
using System;
using System.Linq;

namespace Torlafen.Print.Printers.Freddie
{
    public struct FreddieCarouselPositionCount
    {
        internal FreddieCarouselPositionCount(byte value)
        {
            Value = value;
        }

        public static byte[] ValidCounts { get; } = { 3, 6, 12 };

        public byte Value { get; }

        /// <summary>
        /// Lets a count be used wherever a byte is expected.
        /// </summary>
        public static implicit operator byte(FreddieCarouselPositionCount count) => count.Value;


        public static FreddieCarouselPositionCount Parse(byte value)
        {
            if (!ValidCounts.Contains(value))
                throw new ArgumentOutOfRangeException(nameof(value), $"Value must be one of {string.Join(", ", ValidCounts)}");

            return new FreddieCarouselPositionCount(value);
        }

    }
}
