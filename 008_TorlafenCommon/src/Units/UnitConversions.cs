using System;

namespace Torlafen.Common.Units
{
    public static class UnitConversions
    {
        public static double PixelsToInches(int pixels, int dpi) => pixels / Convert.ToDouble(dpi);

        public static double InchesToPixels(double inches, int dpi) => inches * dpi;
    }
}
