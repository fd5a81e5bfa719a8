/*
 * Splits a number into a whole part plus a fraction over a fixed denominator, and Absolute holds
 * the value recomputed from those parts.
 */
using System;
using System.Diagnostics;

namespace Torlafen.Print
{
    [DebuggerDisplay("{ToString()}")]
    public record SplitFractionValue
    {
        public SplitFractionValue(int integer, int nominator, int denominator)
        {
            Integer = integer;
            Nominator = nominator;
            Denominator = denominator;
            Absolute = integer + (double)Nominator / denominator;
        }

        public double Absolute { get; }
        public int Denominator { get; }
        public int Integer { get; }
        public int Nominator { get; }

        public static SplitFractionValue Convert(double value, int fraction)
        {
            int tryInt = (int)Math.Floor(value);
            // Both steps round down, so 2.7 in eighths gives 2 + 5/8 and an Absolute of 2.625,
            // while -1.25 in quarters gives -2 + 3/4.
            int tryFrac = (int)Math.Floor((value - tryInt) * fraction  );
            if (tryInt + (double)(tryFrac + 1) / fraction <= value)
                tryFrac++;

            return new SplitFractionValue(tryInt, tryFrac, fraction);
        }

        public override string ToString()
        {
            return $"{Absolute} = {Integer} + {Nominator}/{Denominator}";
        }
    }
}
