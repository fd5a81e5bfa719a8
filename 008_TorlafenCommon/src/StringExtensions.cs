/*
 * Formats a sequence for logging. No items gives "Empty", one item gives its own text, and more
 * items are joined by ", " with nulls shown as "null", so {1, null, 3} gives "1, null, 3".
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Common
{
    public static class StringExtensions
    {
        public static string DataString<T>(this IEnumerable<T> collection)
        {
            if (!collection.Any()) return "Empty";
            return !collection.Skip(1).Any() ? 
                collection.First()?.ToString() ?? "null" : 
                collection.Select(s => s?.ToString() ?? "null").Aggregate((a, b) => a + ", " + b);
        }
    }
}
