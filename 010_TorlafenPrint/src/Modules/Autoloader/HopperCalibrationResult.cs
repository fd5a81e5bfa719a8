/*
 * Carries per-bin center and skew values from a bin calibration. It can copy the center values
 * into the autoloader's hopper offset settings one bin at a time.
 */
using System.Threading.Tasks;
using Torlafen.Print.Printers.Autoloader;
using UnitsNet;

namespace Torlafen.Print.Modules.Autoloader;

/// <summary>
///     Class containing the results of a Torlafen Color One's perfect spot function's bin calibration.
/// </summary>
/// <remarks>
///     Skew is distance between centerpoint of a cassette to the entry nozzle. Should be close to 0 as a heads'up indicator
///     for problems with the hopper or cassettes.
/// </remarks>
public record HopperCalibrationResult
{
    public HopperCalibrationResult(HopperValue<sbyte> centerValues, HopperValue<sbyte> skewValues)
    {
        CenterValues = centerValues;
        SkewValues = skewValues;
    }

    public HopperValue<sbyte> CenterValues { get; }

    public HopperValue<sbyte> SkewValues { get; }

    /// <summary>
    /// Writes each bin's center value as that bin's hopper offset, in EnumerateBins order. Skew
    /// values are only carried and never written.
    /// </summary>
    public async Task<bool> SetHopperOffsetsWithCalibrationValues(ForwardedAutoloader autoloader)
    {
        autoloader.Trace.Info($"Setting hopper offsets from bin calibration values. [Values: {CenterValues}]");

        foreach (var bin in HopperMethods.EnumerateBins())
        {
            var centerLength = CenterValues.GetBinValue(bin);

            autoloader.Trace.Info($"Setting hopper offset from calibration value. [Bin: {bin}]");

            // The first failed write ends the loop and returns false. Offsets already written for
            // earlier bins stay in place.
            if (!await autoloader.Settings.HopperOffsets.GetBinValue(bin).SetValueAsync(new LengthResolution<sbyte, Count300>(centerLength), false).ConfigureAwait(false))
            {
                autoloader.Trace.Info($"Failed to set hopper offset from calibration value. [Bin: {bin}]");
                return false;
            }
        }

        autoloader.Trace.Info($"Successfully set hopper offsets from bin calibration values. [Values: {CenterValues}]");
        return true;
    }
}
