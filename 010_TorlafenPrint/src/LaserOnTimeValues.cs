/*
 * Converts an encoded on-time byte to microseconds at 0.6 µs per step, so 100 gives 60 µs and 255
 * gives the maximum of 153 µs.
 */
namespace Torlafen.Print;

public class LaserOnTimeValues
{
    public LaserOnTimeValues(byte encoded)
    {
        Encoded = encoded;
    }

    public byte Encoded { get; }

    public double Microseconds => Encoded * 0.6;
}
