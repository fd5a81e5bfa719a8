/*
 * Holds eight per-laser adjustment bytes that scale a base on-time, and a laser alignment value
 * packed into one byte as a 5-bit whole part and 3-bit eighths. The alignment value spreads its
 * total evenly across the lasers. IsValidForCount then checks, for each bank of four, whether the
 * resulting firing positions crowd together in eighths, building the positions with
 * GetLaserFirings and testing them with HasOverlappingValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print
{
    /// <summary>
    /// Contains the laser adjustment values.
    /// </summary>
    public class LaserAdjustmentValues
    {
        /// <param name="laser1">Laser 1's value.</param>
        /// <param name="laser2">Laser 2's value.</param>
        /// <param name="laser3">Laser 3's value.</param>
        /// <param name="laser4">Laser 4's value.</param>
        public LaserAdjustmentValues(byte laser1, byte laser2, byte laser3, byte laser4, byte laser5, byte laser6, byte laser7, byte laser8)
        {
            EncodedAdjustmentArray = new byte[] {
                laser1,
                laser2,
                laser3,
                laser4,
                laser5,
                laser6,
                laser7,
                laser8
            };
        }

        public byte[] EncodedAdjustmentArray { get; }

        /// <summary>
        /// Gets the LaserAdjustmentValues from an array of byte values.
        /// </summary>
        /// <param name="values">The byte array of values.</param>
        /// <returns>The value.</returns>
        public static LaserAdjustmentValues GetLaserAdjustmentValues(byte[] values)
        {
            // Null or empty input yields all-zero adjustments, which give every laser a multiplier
            // of exactly 1; any length other than eight throws.
            if ((values is null) || !values.Any())
                return new(0, 0, 0, 0, 0, 0, 0, 0);

            if (values.Length != 8)
                throw new ArgumentException($"Value did not have a length of 8. Length = {values.Length}");

            return new(values[0], values[1], values[2], values[3], values[4], values[5], values[6], values[7]);
        }

        /// <summary>
        /// Each byte becomes a multiplier of 1 + b/256 applied to the same base on-time; e.g. byte
        /// 128 with a base of 10 gives 15. The result keeps the eight lasers in order.
        /// </summary>
        public double[] GetResultOnTimeArray(LaserOnTimeValues laserOnTime)
        {
            // Convert to our multiplier
            var multipliersOnValue = EncodedAdjustmentArray
                .Select(GetAdjustmentMultiplier)
                .Select(m => m * laserOnTime.Microseconds);
            return multipliersOnValue.ToArray();
        }

        /// <summary>
        /// Ranges from 1.0 up to 1 + 255/256 ≈ 1.996, so an adjustment never shortens the on-time.
        /// </summary>
        private static double GetAdjustmentMultiplier(byte adjustmentByte) => 1.0d + (adjustmentByte / 256d);
    }

    /// <summary>
    /// Contains the laser alignment values.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public class LaserAlignmentValue
    {
        /// <param name="integer">Integer value of adjustment.</param>
        /// <param name="eighths">Eighths value of adjustment.</param>
        public LaserAlignmentValue(int integer, int eighths)
        {
            if (integer > 31 || integer < 0)
            {
                throw new ArgumentException($"Integer portion must fit into 5 bits. 0-31 are valid values. [Given: {integer}]", nameof(integer));
            }

            if (eighths > 7 || eighths < 0)
            {
                throw new ArgumentException($"Eighths portion must be fractional. Valid values are 0-7. [Given: {eighths}]", nameof(eighths));
            }

            // ByteValue puts integer in the top five bits and eighths in the low three; e.g. 2 and
            // 5 give 0b00010101 = 0x15.
            Value = new(integer, eighths, 8);
            ByteValue = (byte)(integer << 3 | eighths);
        }

        public SplitFractionValue Value { get; }

        internal byte ByteValue { get; }

        /// <summary>
        /// Reverses the packing and accepts every byte, because both fields always fall in range;
        /// e.g. 0xFF gives 31 and 7.
        /// </summary>
        public static LaserAlignmentValue FromByte(byte byteValue)
        {
            int integerValue = byteValue >> 3;
            int eightsValue = byteValue & 0b00000111;
            return new(integerValue, eightsValue);
        }

        public override bool Equals(object? obj)
        {
            // Compares only Value, since ByteValue is derived from the same two inputs.
            return (obj is LaserAlignmentValue) && EqualityComparer<SplitFractionValue>.Default.Equals(Value, ((LaserAlignmentValue)obj).Value);
        }

        public override int GetHashCode()
        {
            int hashCode = 2052459342;
            hashCode = (hashCode * -1521134295) + EqualityComparer<SplitFractionValue>.Default.GetHashCode(Value);
            return hashCode;
        }

        public IEnumerable<SplitFractionValue> GetLaserFirings(LaserCount laserCount)
        {
            // Laser i gets i times an equal step, which is Value.Absolute divided over count minus
            // one gaps, so the first laser fires at zero and the last at the full value;
            // IsValidForCount only calls this with three or more lasers.
            SplitFractionValue[] firings = new SplitFractionValue[(int)laserCount];

            double nominatorStep = Value.Absolute / ((int)laserCount - 1);

            for (int i = 0; i < (int)laserCount; i++)
            {
                int wholeValue = i;
                double nominatorValue = wholeValue * nominatorStep;
                firings[i] = SplitFractionValue.Convert(nominatorValue, fraction: 8);
            }

            return firings;
        }

        public bool IsValidForCount(LaserCount laserCount)
        {
            // With fewer than three lasers no check is made, and the value is always accepted.
            if ((int)laserCount < 3)
                return true;

            IEnumerable<SplitFractionValue> firings = GetLaserFirings(laserCount);
            // The first four firings form bank one and any rest form bank two, and each bank is
            // checked on its own.
            IEnumerable<SplitFractionValue> bankOneFirings = firings.Take(4);
            bool bankOneValid = !HasOverlappingValues(bankOneFirings);

            if (laserCount.NumberOfBanks == 1)
            {
                return bankOneValid;
            }

            IEnumerable<SplitFractionValue> bankTwoFirings = firings.Skip(4);
            bool bankTwoValid = !HasOverlappingValues(bankTwoFirings);

            return bankTwoValid && bankOneValid;
        }

        public override string ToString()
        {
            return $"{Value} : 0x{ByteValue:x2}";
        }

        /// <summary>
        /// Takes the following firing values and checks if they will fire at the same spot.
        /// laser 1: 0.125
        /// laser 2: 0.625
        /// laser 3: 1.250
        /// laser 4: 2.000
        /// laser 1 and 2 are 0.5 from eachother.
        /// laser 2 and 3 are the same as well.
        /// </summary>
        private bool HasOverlappingValues(IEnumerable<SplitFractionValue> firings)
        {
            // For each firing, this counts the firings whose Nominator equals it or lies one step
            // below or above, with differences of 7 and -7 joining 0 and 7 as neighbours in a wrap
            // of eight; the firing counts itself in onMe. E.g. Nominators 0, 1, 1, 3: for 1, two
            // firings sit on it and one is a step below, totalling three, so overlap is reported.
            foreach (var value in firings)
            {
                int onMe = 0;
                int lessThanMe = 0;
                int greaterThanMe = 0;

                foreach (var otherValue in firings)
                {
                    int numerator = value.Nominator;
                    int other = otherValue.Nominator;
                    int difference = numerator - other;

                    if (difference == 0)
                    {
                        onMe += 1;
                        continue;
                    }

                    if (difference == -1 || difference == 7)
                    {
                        lessThanMe += 1;
                        continue;
                    }

                    if (difference == 1 || difference == -7)
                    {
                        greaterThanMe += 1;
                        continue;
                    }

                }

                // We should at least be greater than 1/2 of the other counts
                if ((lessThanMe + onMe) >= 3 || !((greaterThanMe + onMe) < 3))
                {
                    // Reached when, for some firing, three or more firings, itself included, sit
                    // on it or one step to the same side.
                    return true;
                }
            }

            // No firing had three at or beside it on one side, so the bank is accepted.
            return false;
        }
    }
}
