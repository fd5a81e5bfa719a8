/*
 * Wraps a sequence in an immutable array and gives it value equality, so two instances are equal
 * when they hold equal elements in the same order. The static helpers build instances from a
 * params array, an existing immutable array or any enumerable. Hashing XORs the element hashes and
 * adds a fixed base, which gives equal collections equal hashes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Torlafen.Common.Collections
{
    public static class RecordCollection
    {
        public static RecordCollection<T> Create<T>(
            params T[] items
        ) => new RecordCollection<T>(items.ToImmutableArray());

        /// <summary>
        /// Goes through the enumerable constructor, which turns the empty sequence into an empty
        /// immutable array.
        /// </summary>
        public static RecordCollection<T> Empty<T>() => new RecordCollection<T>(Enumerable.Empty<T>());
        public static RecordCollection<T> WrapRecord<T>(
            this ImmutableArray<T> items
        ) => new RecordCollection<T>(items);

        public static RecordCollection<T> ToRecord<T>(
            this IEnumerable<T> collection
        ) => new RecordCollection<T>(collection);

        public static int HashCollection<T>(
            this IEnumerable<T> collection,
            int baseHash
        )
        {
            var hashes = collection.Select(i => i.GetHashCode());
            // Aggregate without a seed throws on an empty sequence, so the Any check makes an
            // empty collection hash to baseHash + 0. For element hashes 3 and 5 the result is
            // baseHash + (3 ^ 5) = baseHash + 6.
            var final = hashes.Any() ? hashes.Aggregate((a, b) => a ^ b) : 0;

            return baseHash + final;
        }
    }

    public class RecordCollection<T> : IEnumerable<T>
    {
        public RecordCollection(IEnumerable<T> items)
        {
            Items = items.ToImmutableArray();
        }

        public RecordCollection(ImmutableArray<T> items)
        {
            Items = items;
        }

        public ImmutableArray<T> Items { get; }

        public override bool Equals(object obj)
        {
            // SequenceEqual compares elements pairwise with the default comparer, in order, so
            // [1,2] and [2,1] are not equal.
            return obj is RecordCollection<T> other && Enumerable.SequenceEqual(other, this);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)Items).GetEnumerator();
        }

        /// <summary>
        /// XOR ignores order, so [1,2] and [2,1] share a hash. That is allowed because equal
        /// collections still always hash alike.
        /// </summary>
        public override int GetHashCode() => Items.HashCollection(-604923257);

        public override string ToString()
        {
            if (!Items.Any())
                return "Empty";

            // Joins the element strings with commas, so [1,2,3] gives "1,2,3".
            return Items.Select(i => i.ToString()).Aggregate((a, b) => a + "," + b);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)Items).GetEnumerator();
        }
    }
}
