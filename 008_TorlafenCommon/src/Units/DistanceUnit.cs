/*
 * Distance units: metric values start at 0 and imperial values at 100, so the two systems never
 * share a number.
 */
namespace Torlafen.Common.Units
{
    internal enum DistanceUnit
    {
        Millimeters = 0,
        Centimeters = 1,
        Meters = 2,
        Kilometers = 3,
        Inches = 100,
        Feet = 101,
        Yards = 102,
        Miles = 103
    }
}
