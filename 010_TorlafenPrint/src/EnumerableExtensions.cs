/*
 * General LINQ helpers. Flag enums are expanded into their set members and converted between enum
 * types by name. Sequences are joined, padded, wrapped or filtered of nulls, and a sliding-window
 * search finds a subsequence by element equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torlafen.Common.Utilities;

namespace Torlafen.Print
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<TTarget> AggregateAndCastFlags<TSource, TTarget>(this TSource setFlags, TSource noneFlags) where TSource : struct, Enum where TTarget : struct, Enum
        {
            return setFlags.AggregateFlags(noneFlags).CastEnumCollection<TSource, TTarget>();
        }

        public static IEnumerable<TFlags> AggregateFlags<TFlags>(this TFlags setFlags, TFlags noneFlag)
            where TFlags : struct, Enum
        {
            // Each value EnumUtil.ToList yields is kept when it is set in setFlags; noneFlag is
            // removed because HasFlag on a zero value is always true.
            return EnumUtil.ToList<TFlags>()
                .Where(f => setFlags.HasFlag(f))
                    .Where(f => !Equals(f, noneFlag));
        }

        public static string AggregateString(this IEnumerable<string> stringCollection)
        {
            // An empty input returns an empty string here because Aggregate without a seed throws
            // on empty sequences.
            if (!stringCollection.Any()) return "";
            // Joins with single spaces, so a, b, c becomes "a b c".
            return stringCollection.Aggregate((a, b) => a + " " + b);
        }

        /// <summary>
        /// Casts between two different enums of the same format. Iterates through a list of flags, returns a list of cast flags for which the flags exist in both enums.
        /// </summary>
        /// <param name="setFlags">The original enum value to cast.</param>
        /// <typeparam name="TSource">The enum type do be casted.</typeparam>
        /// <typeparam name="TTarget">The enum type that should be cast to.</typeparam>
        /// <returns></returns>
        public static IEnumerable<TTarget> CastEnumCollection<TSource, TTarget>(this IEnumerable<TSource> setFlags) where TSource : struct, Enum where TTarget : struct, Enum
        {
            // Matching is by name, not numeric value: a source member Red becomes the target's Red
            // only if the target defines that exact, case-sensitive name, and all other members
            // are dropped.
            return setFlags
                .Select(f => f.ToString())
                    .Where(s => Enum.IsDefined(typeof(TTarget), s))
                        .Select(s => (TTarget)Enum.Parse(typeof(TTarget), s));
        }

        /// <summary>
        /// Skips bytes in a byte array until the specified byte sequence is found.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="sequence"></param>
        /// <returns></returns>
        public static int IndexOf<T>(this IEnumerable<T> bytes, IReadOnlyList<T> sequence)
        {
            // Count enumerates the whole source up front. The loop stops once fewer than
            // sequence.Count elements remain, so -1 also covers a sequence longer than the input,
            // and an empty sequence matches at 0.
            int count = bytes.Count();
            for (int i = 0; i <= count - sequence.Count; i++)
            {
                if (bytes.StartsWith(sequence))
                    return i;
                // Each miss drops one leading element, so i stays the offset of the current window
                // in the original input.
                bytes = bytes.Skip(1);
            }
            return -1;
        }
        /// <summary>
        /// Strips out nulls.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IEnumerable<T> NotNull<T>(this IEnumerable<T> value)
        {
            return value.Where(v => v != null);
        }

        public static IEnumerable<T> PadWith<T>(this IEnumerable<T> sourceCollection, T value, int finalCount)
        {
            // The source is counted here and enumerated again by Concat.
            var sourceCount = sourceCollection.Count();
            var countDiff = finalCount - sourceCount;
            // There is no truncation: an input already at or beyond finalCount is returned
            // unchanged, while [1, 2] padded with 0 to 4 gives [1, 2, 0, 0].
            if (countDiff <= 0) return sourceCollection;
            return sourceCollection.Concat(Repeat(value, countDiff));
        }

        public static IEnumerable<T> Repeat<T>(T value, int count)
        {
            // A count of zero or less yields nothing.
            for(int i = 0; i < count; i++)
            {
                yield return value;
            }
        }

        /// <summary>
        /// Attempts to determine if the specified bytes start with some byte pattern.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="sequence"></param>
        /// <returns></returns>
        public static bool StartsWith<T>(this IEnumerable<T> bytes, IEnumerable<T> sequence)
        {
            // Zip stops at the shorter input, so only overlapping elements are compared, and
            // IndexOf calls this only while at least sequence.Count elements remain. Object.Equals
            // is used, so two nulls count as equal.
            var zipped = bytes.Zip(sequence, (b1, b2) => Tuple.Create(b1, b2));
            foreach (var t in zipped)
                if (!Equals(t.Item1, t.Item2))
                    return false;
            return zipped.Count() == sequence.Count();
        }

        /// <summary>
        /// Turns an item into a singular enumerable.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item">The item to yield.</param>
        /// <returns></returns>
        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }
    }
}
