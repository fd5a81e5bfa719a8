/*
 * Declares three measurement units that take the default enum values zero, one and two, in order.
 */
namespace Torlafen.Common.Units
{
    public enum Measurement
    {
        Millimeters,
        Inches,
        Pixels
    }
}
