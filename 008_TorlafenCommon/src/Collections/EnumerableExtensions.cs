/*
 * Extension helpers for sequences: an order-insensitive equality test and a bulk add into an
 * existing list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Common.Collections {
    static class EnumerableExtensions {

        public static bool Compare<T>(this IEnumerable<T> a, IEnumerable<T> b) {
            if(a == null || b == null)
                return false;
            // Set difference in both directions ignores order and duplicates, so [1,1,2] and [2,1]
            // compare equal.
            return !a.Except(b).Any() && !b.Except(a).Any();
        }

        public static void Append<T>(this IList<T> appendTo, IEnumerable<T> values) {
            if (appendTo == null) return;
            foreach (var value in values)
                appendTo.Add(value);
        }
    }

}
