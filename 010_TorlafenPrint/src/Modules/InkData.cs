/*
 * Holds per-channel ink amounts. CmykValues carries four long counts with channel-wise arithmetic,
 * a bracketed text parser and a matching ToString. InkPercentObject carries three double values.
 * On both types, Maximum and Minimum look only at cyan, magenta and yellow.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Torlafen.Common.Logging;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
    public class CmykValues
    {
        /// <summary>
        /// This three-channel form sets Black to 0.
        /// </summary>
        public CmykValues(long cyan, long magenta, long yellow)
            : this(cyan, magenta, yellow, 0)
        {
        }

        public CmykValues(long cyan, long magenta, long yellow, long black)
        {
            Cyan = cyan;
            Magenta = magenta;
            Yellow = yellow;
            Black = black;
        }

        public long Black { get; }

        public long Cyan { get; }

        public long Magenta { get; }

        /// <summary>
        /// Black is excluded; for example, [5,9,2,100] gives Maximum 9 and Minimum 2.
        /// </summary>
        public long Maximum => Math.Max(Cyan, Math.Max(Magenta, Yellow));

        public long Minimum => Math.Min(Cyan, Math.Min(Magenta, Yellow));

        public long Yellow { get; }

        /// <summary>
        /// Subtraction is channel-wise, and results may go negative.
        /// </summary>
        public static CmykValues operator -(CmykValues left, CmykValues right)
        {
            return new CmykValues(
                left.Cyan - right.Cyan,
                left.Magenta - right.Magenta,
                left.Yellow - right.Yellow,
                left.Black - right.Black);
        }

        /// <summary>
        /// Integer division truncates toward zero in each channel, so [7,-7,3,0] / 2 gives
        /// [3,-3,1,0]; a divisor of 0 throws DivideByZeroException.
        /// </summary>
        public static CmykValues operator /(CmykValues left, int right)
        {
            return new CmykValues(left.Cyan / right, left.Magenta / right, left.Yellow / right, left.Black / right);
        }

        public static CmykValues operator +(CmykValues left, CmykValues right)
        {
            return new CmykValues(
                left.Cyan + right.Cyan,
                left.Magenta + right.Magenta,
                left.Yellow + right.Yellow,
                left.Black + right.Black);
        }

        /// <summary>
        /// Accepts "[c,m,y]" or "[c,m,y,k]". An empty string throws IndexOutOfRangeException on the
        /// first index, and missing brackets or a part count other than 3 or 4 throw
        /// FormatException. long.Parse throws on a non-numeric part or one outside the long range.
        /// </summary>
        public static CmykValues Parse(string toParseFrom)
        {
            if (toParseFrom[0] != '[')
            {
                throw new FormatException();
            }

            if (toParseFrom[toParseFrom.Length - 1] != ']')
            {
                throw new FormatException();
            }

            // Strips both brackets, then splits on commas. For example, "[10, 20, 30]" yields
            // three parts, and long.Parse accepts the surrounding spaces.
            IList<string> parts = toParseFrom.Remove(toParseFrom.Length - 1, 1).Remove(0, 1).Split(',');

            if (parts.Count is < 3 or > 4)
            {
                throw new FormatException("Can only parse CMY or CMYK to CmykValues.");
            }

            var cyan = long.Parse(parts[0]);
            var magenta = long.Parse(parts[1]);
            var yellow = long.Parse(parts[2]);

            // Black stays 0 when only three parts are given.
            long black = 0L;

            if (parts.Count is 4)
            {
                black = long.Parse(parts[3]);
            }

            return new CmykValues(cyan, magenta, yellow, black);
        }

        /// <summary>
        /// Only cyan, magenta and yellow take part in equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is CmykValues values)
            {
                return Cyan == values.Cyan && Magenta == values.Magenta && Yellow == values.Yellow;
            }

            return false;
        }

        [SuppressMessage("Microsoft.Documentation", "SA1602:Enumeration items should be documented")]
        [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
        public override int GetHashCode()
        {
            // Combines the same three channels as Equals, so equal objects hash alike. The
            // multiplications may overflow and wrap in the default unchecked context.
            var hashCode = 91526699;
            hashCode = (hashCode * -1521134295) + Cyan.GetHashCode();
            hashCode = (hashCode * -1521134295) + Magenta.GetHashCode();
            hashCode = (hashCode * -1521134295) + Yellow.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Always writes all four channels, so Parse can read the output back, Black included.
        /// </summary>
        public override string ToString()
        {
            return $"[{Cyan},{Magenta},{Yellow},{Black}]";
        }
    }

    /// <summary>
    /// Three double channels with no black and no range check on construction.
    /// </summary>
    public class InkPercentObject
    {
        public InkPercentObject(double cyan, double magenta, double yellow)
        {
            Cyan = cyan;
            Magenta = magenta;
            Yellow = yellow;
        }

        public double Cyan { get; }

        public double Magenta { get; }

        public double Yellow { get; }

        public double Maximum => Math.Max(Cyan, Math.Max(Magenta, Yellow));

        public double Minimum => Math.Min(Cyan, Math.Min(Magenta, Yellow));
    }
}
