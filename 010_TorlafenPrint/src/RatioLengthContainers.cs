/*
 * Converts between physical lengths or time spans and integer device counts, at a resolution
 * chosen by type argument. The Resolutions extension methods scale a Length in inches or a
 * TimeSpan in seconds by the provider's counts per unit, round to int, narrow to the requested
 * count type, and wrap the result. The wrappers then recompute the physical value from the stored
 * count, so it reflects the rounded count rather than the original input.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnitsNet;

namespace Torlafen.Print
{
    /// <summary>
    /// LengthResolution represents the resolution as the byte count and length.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{ToString()}")]
    public class LengthResolution<TCount, TResolutionProvider>
        where TCount : struct
        where TResolutionProvider : IResolutionProvider, new()
    {
        /// <summary>
        /// The count is converted to int and divided by the counts per unit, so Length is always
        /// the quantized value; e.g. a count of 3 at Count600 gives 0.005 inch, and a uint count
        /// above int.MaxValue throws here.
        /// </summary>
        public LengthResolution(TCount count)
        {
            Count = count;

            var resolutionProvider = new TResolutionProvider();
            Length = UnitHelper.ToInches(Convert.ToInt32(Count), resolutionProvider.CountsPerUnit);
        }

        public TCount Count { get; }

        public Length Length { get; }

        public static bool operator !=(LengthResolution<TCount, TResolutionProvider> left, LengthResolution<TCount, TResolutionProvider> right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Calls Equals on the left operand, so a null left operand throws, while a null right
        /// operand gives false.
        /// </summary>
        public static bool operator ==(LengthResolution<TCount, TResolutionProvider> left, LengthResolution<TCount, TResolutionProvider> right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Counts must match exactly and lengths must agree within a billionth of an inch; since
        /// Length is computed from Count, the count test decides in practice.
        /// </summary>
        public override bool Equals(object? obj)
        {
            // Allow some rounding errors.
            var epsilon = Length.FromInches(0.000000001);
            return obj is LengthResolution<TCount, TResolutionProvider> rhs &&
                   EqualityComparer<TCount>.Default.Equals(Count, rhs.Count) &&
                   Length.Equals(rhs.Length, epsilon);
        }

        /// <summary>
        /// Equal counts always compute the same Length, so objects that compare equal hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -1746416407;
            hashCode = (hashCode * -1521134295) + Count.GetHashCode();
            hashCode = (hashCode * -1521134295) + Length.GetHashCode();
            return hashCode;
        }

        public override string ToString()
        {
            return $"Count: {Count}, Length: {Length}";
        }
    }

    public static class Resolutions
    {
        /// <summary>
        /// E.g. 0.01 inch at Count600 gives 6 counts, which fits a byte, but 1 inch gives 600 and
        /// Convert.ToByte throws OverflowException.
        /// </summary>
        public static LengthResolution<byte, TResolutionProvider> ByteLength<TResolutionProvider>(this Length length) where TResolutionProvider : IResolutionProvider, new()
        {
            return ByConvert<byte, TResolutionProvider>(length, Convert.ToByte);
        }

        public static TimeResolution<byte, TResolutionProvider> ByteTime<TResolutionProvider>(this TimeSpan timespan) where TResolutionProvider : IResolutionProvider, new()
            => ByConvert<byte, TResolutionProvider>(timespan, Convert.ToByte);

        public static LengthResolution<int, TResolutionProvider> IntLength<TResolutionProvider>(this Length length) where TResolutionProvider : IResolutionProvider, new()
        {
            return ByConvert<int, TResolutionProvider>(length, Convert.ToInt32);
        }

        public static TimeResolution<int, TResolutionProvider> IntTime<TResolutionProvider>(this TimeSpan timespan) where TResolutionProvider : IResolutionProvider, new()
            => ByConvert<int, TResolutionProvider>(timespan, Convert.ToInt32);

        public static LengthResolution<sbyte, TResolutionProvider> SByteLength<TResolutionProvider>(this Length length) where TResolutionProvider : IResolutionProvider, new()
        {
            return ByConvert<sbyte, TResolutionProvider>(length, Convert.ToSByte);
        }

        public static TimeResolution<sbyte, TResolutionProvider> SByteTime<TResolutionProvider>(this TimeSpan timespan) where TResolutionProvider : IResolutionProvider, new()
            => ByConvert<sbyte, TResolutionProvider>(timespan, Convert.ToSByte);

        public static LengthResolution<short, TResolutionProvider> ShortLength<TResolutionProvider>(this Length length) where TResolutionProvider : IResolutionProvider, new()
        {
            return ByConvert<short, TResolutionProvider>(length, Convert.ToInt16);
        }

        public static TimeResolution<short, TResolutionProvider> ShortTime<TResolutionProvider>(this TimeSpan timespan) where TResolutionProvider : IResolutionProvider, new()
            => ByConvert<short, TResolutionProvider>(timespan, Convert.ToInt16);

        public static LengthResolution<uint, TResolutionProvider> UIntLength<TResolutionProvider>(this Length length) where TResolutionProvider : IResolutionProvider, new()
        {
            return ByConvert<uint, TResolutionProvider>(length, Convert.ToUInt32);
        }

        public static TimeResolution<uint, TResolutionProvider> UIntTime<TResolutionProvider>(this TimeSpan timespan) where TResolutionProvider : IResolutionProvider, new()
            => ByConvert<uint, TResolutionProvider>(timespan, Convert.ToUInt32);

        public static LengthResolution<ushort, TResolutionProvider> UShortLength<TResolutionProvider>(this Length length) where TResolutionProvider : IResolutionProvider, new()
        {
            return ByConvert<ushort, TResolutionProvider>(length, Convert.ToUInt16);
        }

        public static TimeResolution<ushort, TResolutionProvider> UShortTime<TResolutionProvider>(this TimeSpan timespan) where TResolutionProvider : IResolutionProvider, new()
            => ByConvert<ushort, TResolutionProvider>(timespan, Convert.ToUInt16);

        /// <summary>
        /// Rounds to int first and only then narrows, so overflow can throw at either step; e.g. at
        /// Count1, 2.5 inches gives 2 counts and 3.5 gives 4.
        /// </summary>
        private static LengthResolution<TCount, TResolutionProvider> ByConvert<TCount, TResolutionProvider>(this Length length, Func<int, TCount> convert)
            where TCount : struct
            where TResolutionProvider : IResolutionProvider, new()
        {
            var resolutionProvider = new TResolutionProvider();
            var actualCount = convert(UnitHelper.FromInches(length, resolutionProvider.CountsPerUnit));

            return new(actualCount);
        }

        /// <summary>
        /// Time counterpart using total seconds; e.g. 0.25 s at Count2 is 0.5 counts, which rounds
        /// to 0.
        /// </summary>
        private static TimeResolution<TCount, TResolutionProvider> ByConvert<TCount, TResolutionProvider>(this TimeSpan timespan, Func<int, TCount> convert)
            where TCount : struct
            where TResolutionProvider : IResolutionProvider, new()
        {
            var resolutionProvider = new TResolutionProvider();
            var actualCount = convert(UnitHelper.FromSeconds(timespan, resolutionProvider.CountsPerUnit));

            return new(actualCount);
        }
    }

    /// <summary>
    /// Time counterpart of LengthResolution, with TimeSpan rebuilt from the count; equality
    /// requires an exact TimeSpan match with no tolerance.
    /// </summary>
    public class TimeResolution<TCount, TResolutionProvider>
        where TCount : struct
        where TResolutionProvider : IResolutionProvider, new()
    {
        public TimeResolution(TCount count)
        {
            Count = count;

            var resolutionProvider = new TResolutionProvider();
            // On .NET Framework, TimeSpan.FromSeconds keeps only whole milliseconds, so above 1000
            // counts per second several counts can map to the same TimeSpan.
            TimeSpan = UnitHelper.ToSeconds(Convert.ToInt32(Count), resolutionProvider.CountsPerUnit);
        }

        public TCount Count { get; }

        public override string ToString()
        {
            return $"Count: {Count}, TimeSpan: {TimeSpan}";
        }

        public TimeSpan TimeSpan { get; }

        public override bool Equals(object? obj)
        {
            return obj is TimeResolution<TCount, TResolutionProvider> result &&
                   EqualityComparer<TCount>.Default.Equals(Count, result.Count) &&
                    TimeSpan.Equals(result.TimeSpan);
        }

        public override int GetHashCode()
        {
            int hashCode = -1418815560;
            hashCode = (hashCode * -1521134295) + Count.GetHashCode();
            hashCode = (hashCode * -1521134295) + TimeSpan.GetHashCode();
            return hashCode;
        }
    }

    public static class UnitHelper
    {
        public static int FromInches(Length length, int countPerInch)
        {
            return FromUnits(length.Inches, countPerInch);
        }

        public static int FromSeconds(TimeSpan timespan, int countPerSecond)
            => FromUnits(timespan.TotalSeconds, countPerSecond);

        /// <summary>
        /// Convert.ToInt32 rounds halves to even and throws OverflowException outside the int
        /// range.
        /// </summary>
        public static int FromUnits(double units, int countPerUnit)
            => Convert.ToInt32(units * countPerUnit);

        /// <summary>
        /// The smallest representable step in units; e.g. 1/600 ≈ 0.00167 inch at Count600.
        /// </summary>
        public static double MinimumIncrement(int countPerUnit)
            => 1.0d / Convert.ToDouble(countPerUnit);

        public static Length ToInches(int count, int countPerInches)
            => Length.FromInches(ToUnits(count, countPerInches));

        public static TimeSpan ToSeconds(int count, int countPerSecond)
            => TimeSpan.FromSeconds(ToUnits(count, countPerSecond));

        /// <summary>
        /// Converts to double before dividing, so the result keeps its fraction instead of using
        /// integer division.
        /// </summary>
        public static double ToUnits(int count, int countPerUnit)
            => count / Convert.ToDouble(countPerUnit);
    }
}
