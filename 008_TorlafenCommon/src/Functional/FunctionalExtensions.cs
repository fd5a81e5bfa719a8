/*
 * Turns an array of optional values into one optional array that exists only when every element
 * does.
 */
using JetBrains.Annotations;

namespace Torlafen.Common.Functional
{
    public static class FunctionalExtensions
    {
        [Pure]
        public static Maybe<T[]> Lift<T>(this Maybe<T>[] values)
        {
            var result = new T[values.Length];
            for (int i = 0; i < result.Length; i++)
            {
                var elem = values[i];
                // Stops at the first missing value, so [Yes 1, No, Yes 3] gives No. An empty input
                // gives Yes of an empty array.
                if (!elem.IsYes) { return Maybe<T[]>.No; }
                // Apply runs its lambda right away, so the captured loop variable i still holds
                // the current index.
                elem.Apply(value => result[i] = value);
            }

            return Maybe<T[]>.Yes(result);
        }
    }
}
