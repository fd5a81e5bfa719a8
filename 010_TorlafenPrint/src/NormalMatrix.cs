/*
 * Represents a permutation of 1..n in one-line form, with composition as multiplication and the
 * inverse as the transpose. LaserAssignments uses it to reorder laser ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print;

public class NormalMatrix : IEquatable<NormalMatrix>
{
    public NormalMatrix(IList<int> index)
    {
        ValueSet = new SortedSet<int>(index);
        // Requiring no duplicates, a largest value no greater than the length and a smallest value
        // of at least 1 forces the values to be exactly 1..n. Anything else throws
        // FormatException.
        if (ValueSet.Count != index.Count || ValueSet.Max > index.Count || ValueSet.Min < 1)
            throw new FormatException();

        Values = index;
        Dimension = Values.Count;
    }

    public NormalMatrix(params int[] index) : this(index.ToList())
    {
    }

    public int Dimension { get; }

    public IList<int> Values { get; }

    private SortedSet<int> ValueSet { get; }

    public static NormalMatrix Identity(int count) => new NormalMatrix(Enumerable.Range(1, count).ToList());

    public static NormalMatrix operator *(NormalMatrix left, NormalMatrix right)
    {
        // Entry k of the product is right's value at position left[k]. For example, left 2,1,3
        // times right 3,1,2 gives 1,3,2.
        return new NormalMatrix(left.Values.Select(i => right.Values[i - 1]).ToList());
    }

    public override bool Equals(object obj)
    {
        return obj is NormalMatrix matrix && Equals(matrix);
    }

    public bool Equals(NormalMatrix other)
    {
        return Values.SequenceEqual(other.Values);
    }

    public override int GetHashCode()
    {
        return Values.Aggregate(17, (hash, value) => hash * 31 + value);
    }

    public NormalMatrix GetTranspose()
    {
        // Lists, for each value in ascending order, its 1-based position, which inverts the
        // permutation: 2,3,1 becomes 3,1,2.
        return new NormalMatrix(ValueSet.Select(i => Values.IndexOf(i) + 1).ToList());
    }

    public override string ToString()
    {
        return Values.Select(i => i.ToString()).AggregateString();
    }
}
