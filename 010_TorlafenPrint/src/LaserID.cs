/*
 * Wraps a laser number with value equality and implicit conversions to and from int. It does no
 * range check, so limits come from the code that uses it.
 */
namespace Torlafen.Print;

public record LaserID
{
    private readonly int _value;
    
    protected virtual System.Type EqualityContract => typeof(LaserID);

    public LaserID(int value)
    {
        _value = value;
    }

    public int Value => _value;

    public override string ToString()
    {
        return $"{Value}";
    }

    public static implicit operator LaserID(int value)
    {
        return new LaserID(value);
    }

    public static implicit operator int(LaserID id)
    {
        return id.Value;
    }
}
