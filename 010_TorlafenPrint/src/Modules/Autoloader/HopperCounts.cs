/*
 * Holds one raw status byte per input bin and reads it through the bin enum. The count, missing
 * and percent queries all start from GetRawBinValue and then apply the static checks, where 128
 * marks a missing bin and 100 an unknown one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Print.Printers.Cassette;

namespace Torlafen.Print.Modules.Autoloader;

/// <summary>
///     Four bytes of bin count information.
/// </summary>
public record HopperCounts( byte Hopper1Count, byte Hopper2Count, byte Hopper3Count, byte Hopper4Count )
{
    /// <summary>
    /// Both sentinels come back as 0, so the percent method built on this reports 0 for such bins.
    /// </summary>
    public byte GetHopperCount( HopperBins binNumber )
        => CoerceBinCount( GetRawBinValue(binNumber) );

    public bool IsHopperMissing( HopperBins binNumber )
        => IsBinMissing( GetRawBinValue(binNumber) );

    /// <summary>
    /// Any value outside the four bins throws instead of returning a default count.
    /// </summary>
    public byte GetRawBinValue( HopperBins binNumber )
        => binNumber switch
           {
               HopperBins.Bin1 => Hopper1Count,
               HopperBins.Bin2 => Hopper2Count,
               HopperBins.Bin3 => Hopper3Count,
               HopperBins.Bin4 => Hopper4Count,
               _ => throw new ArgumentOutOfRangeException($"Bin number does not exist. BinNumber = {binNumber}")
           };

    /// <summary>
    /// Tests the raw byte, so a bin reading 100 (unknown) is not listed as missing.
    /// </summary>
    public IEnumerable<HopperBins> GetMissingBins()
        => HopperMethods.EnumerateBins().Where( bin => IsBinMissing(GetRawBinValue(bin)) );

    /// <summary>
    ///     Calculate disc percent remaining
    /// </summary>
    /// <remarks>
    ///     A full hopper holds 40 discs.
    /// </remarks>
    public int GetHopperPercentRemaining( HopperBins binNumber )
        => ( int )(GetHopperCount(binNumber) / 40.0 * 100.0);

    /// <summary>
    ///     Convert a count (raw data) value into a numeric bin count
    /// </summary>
    /// <remarks>
    ///     A missing or unknown bin counts as zero.
    /// </remarks>
    public static byte CoerceBinCount( byte binCount )
        => ( IsBinMissing(binCount) || IsBinUnknown(binCount) ) ? ( byte )0 : binCount;

    public static bool IsBinMissing( byte binCount )
        => binCount == CassettePrinter.HopperMissing;

    public static bool IsBinUnknown( byte binCount )
        => binCount == CassettePrinter.HopperUnknown;
}
