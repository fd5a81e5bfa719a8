/*
 * Holds one style index per bin and answers which bins, if any, hold a given cassette type.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Modules.Autoloader;

/// <summary>
///     Container for style indices from each bin. Bins index into a <see cref="CassetteStyleTable" />.
/// </summary>
public record HopperBinTypes(byte Bin1Type, byte Bin2Type, byte Bin3Type, byte Bin4Type)
{
    /// <summary>
    /// Any value other than Bin1 to Bin4 throws ArgumentOutOfRangeException.
    /// </summary>
    public byte GetBinIndex(HopperBins binNumber) => binNumber switch
    {
        HopperBins.Bin1 => Bin1Type,
        HopperBins.Bin2 => Bin2Type,
        HopperBins.Bin3 => Bin3Type,
        HopperBins.Bin4 => Bin4Type,
        _ => throw new System.ArgumentOutOfRangeException("Bin number does not exist. BinNumber = " + binNumber.ToString())
    };

    /// <summary>
    /// Returns the first matching bin, or null if none match. For example, types (2, 7, 7, 0) with
    /// type 7 match Bin2 and Bin3, and whichever EnumerateBins yields first is returned. Type 9
    /// gives null.
    /// </summary>
    public HopperBins? GetHopperToLoadFrom(byte cassetteType)
    {
        var matchingBins = GetMatchingBins(cassetteType);
        return matchingBins.Any() ? matchingBins.First() : null;
    }

    /// <summary>
    ///     Whether a cassette type is installed in any of the bins.
    /// </summary>
    public bool IsCassetteTypeInstalled(byte cassetteType) => GetMatchingBins(cassetteType).Any();

    public IEnumerable<HopperBins> GetMatchingBins(byte cassetteType) => HopperMethods.EnumerateBins()
        .Where(b => GetBinIndex(b) == cassetteType);
}
