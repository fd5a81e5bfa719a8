using System;

namespace Torlafen.Common.Units
{
    public static class UnitConversions
    {
        private const double MillimetersPerInch = 25.4;

        public static double PixelsToInches(int pixels, int dpi) => pixels / Convert.ToDouble(dpi);

        public static double InchesToPixels(double inches, int dpi) => inches * dpi;

        public static double ConvertFromPixels(double pixels, DistanceUnit unit, int dpi) =>
            pixels / dpi * MillimetersPerInch / MillimetersPer(unit);

        public static double ConvertToPixels(double value, DistanceUnit unit, int dpi) =>
            value * MillimetersPer(unit) / MillimetersPerInch * dpi;

        private static double MillimetersPer(DistanceUnit unit)
        {
            switch (unit)
            {
                case DistanceUnit.Millimeters: return 1;
                case DistanceUnit.Centimeters: return 10;
                case DistanceUnit.Meters: return 1000;
                case DistanceUnit.Kilometers: return 1000000;
                case DistanceUnit.Inches: return MillimetersPerInch;
                case DistanceUnit.Feet: return MillimetersPerInch * 12;
                case DistanceUnit.Yards: return MillimetersPerInch * 36;
                case DistanceUnit.Miles: return MillimetersPerInch * 63360;
                default: throw new ArgumentOutOfRangeException(nameof(unit));
            }
        }
    }
}
