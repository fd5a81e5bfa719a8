/*
 * Wraps the number of lasers and accepts only 1, 2, 4 or 8, deriving from that how many banks are
 * filled. Implicit int conversions let it be used and built like a plain number, and the
 * constructor's check still applies either way.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Torlafen.Print;

[DebuggerDisplay("{Value} (Banks={NumberOfBanks})")]
public record LaserCount
{
    private readonly int _value;

    protected virtual System.Type EqualityContract => typeof(LaserCount);

    private static int[] ValidCounts { get; } = new[] { 1, 2, 4, 8 };

    public LaserCount(int value)
    {
        if (!ValidCounts.Contains(value))
        {
            throw new ArgumentException($"Laser Count value was invalid. Valid values are 2,4, and 8. Value given was {value}.");
        }

        _value = value;
    }

    /// <summary>
    /// Model codes 1–4 map to 1, 2, 4 and 8 lasers. Any other byte, 0 included, falls back to 8.
    /// </summary>
    public static LaserCount FromModelNumber(byte value)
    {
        var count = value switch
        {
            1 => 1,
            2 => 2,
            3 => 4,
            4 => 8,
            _ => 8
        };

        return new LaserCount(count);
    }

    public static implicit operator int(LaserCount count)
    {
        return count.Value;
    }

    public static implicit operator LaserCount(int count)
    {
        return new LaserCount(count);
    }

    /// <summary>
    /// Only eight lasers span two banks; 1, 2 and 4 lasers fit in one.
    /// </summary>
    public int NumberOfBanks => Value == 8 ? 2 : 1;

    public int Value => _value;

    public override string ToString()
    {
        var stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append("LaserCount");
        stringBuilder.Append(" { ");
        if (PrintMembers(stringBuilder))
            stringBuilder.Append(' ');
        stringBuilder.Append('}');
        return stringBuilder.ToString();
    }

    /// <summary>
    /// For eight lasers, ToString gives "LaserCount { NumberOfBanks = 2, Value = 8 }".
    /// </summary>
    protected virtual bool PrintMembers(System.Text.StringBuilder builder)
    {
        builder.Append("NumberOfBanks = ");
        builder.Append(NumberOfBanks.ToString());
        builder.Append(", Value = ");
        builder.Append(Value.ToString());
        return true;
    }
}
