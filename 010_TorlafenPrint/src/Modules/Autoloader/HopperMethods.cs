/*
 * Converts between hopper bins and numbers: ParseBin maps 1 to 4 onto the bins, and the extensions
 * turn a bin, or a null bin, into an int or byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Common.Utilities;

namespace Torlafen.Print.Modules.Autoloader;

public static class HopperMethods
{
	public static IEnumerable<HopperBins> EnumerateBins() => EnumUtil.ToEnumerable<HopperBins>();

	/// <summary>
	/// Any value outside 1 to 4, including 0 and negatives, throws.
	/// </summary>
	public static HopperBins ParseBin(int fromInt) => fromInt switch
	{
		1 => HopperBins.Bin1,
		2 => HopperBins.Bin2,
		3 => HopperBins.Bin3,
		4 => HopperBins.Bin4,
		_ => throw new ArgumentOutOfRangeException($"Cannot parse a bin greater than 4. IntToParse = {fromInt}")
	};

	/// <summary>
	/// A null bin yields 0, which ParseBin does not accept.
	/// </summary>
	public static int ToInt(this HopperBins? bin) => bin.HasValue ? Convert.ToInt32(bin.Value) : 0;
	public static int ToInt(this HopperBins bin) => Convert.ToInt32(bin);
	public static byte ToByte(this HopperBins bin) => Convert.ToByte(bin);
}
