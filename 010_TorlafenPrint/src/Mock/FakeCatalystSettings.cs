/*
 * Supplies laser and cutting settings as in-memory properties with fixed starting values, for a
 * model with eight lasers.
 */
namespace Torlafen.Print.Mock;

using Torlafen.Print.Printers;

public class FakeCatalystSettings : ICatalystSettings
{
    /// <summary>
    /// There is no initialiser or setter, so this always reads 0.
    /// </summary>
    public byte AmbientTemperature { get; }

    public IPrinterProperty<LengthResolution<byte, Count10>> CarrierCuttingSpeed { get; } = new FakePrinterProperty<LengthResolution<byte, Count10>>(new LengthResolution<byte, Count10>(40));

    public IPrinterProperty<bool> EnableUniDirectionalPrinting { get; } = new FakePrinterProperty<bool>();

    public bool HasPrintQualityWarnings { get; set; } = false;

    /// <summary>
    /// Byte properties made with the parameterless FakePrinterProperty start at 0.
    /// </summary>
    public IPrinterProperty<byte> LaserBiDiOffset { get; } = new FakePrinterProperty<byte>();

    public IPrinterProperty<byte> LaserCalibrationCurrentTarget { get; } = new FakePrinterProperty<byte>();

    public IPrinterProperty<byte> LaserCountUsed { get; } = new FakePrinterProperty<byte>();

    /// <summary>
    /// Assigns Laser1 to Laser8 in order, one entry per laser, matching the eight adjustment values
    /// below and ModelLaserCount.
    /// </summary>
    public IPrinterProperty<LaserAssignments> LaserDiodeAssignments { get; } = new FakePrinterProperty<LaserAssignments>(new LaserAssignments(1, 2, 3, 4, 5, 6, 7, 8));

    public IPrinterProperty<LaserAlignmentValue> LaserDotAlignment { get; } = new FakePrinterProperty<LaserAlignmentValue>(new LaserAlignmentValue(0b1000, 0b111));

    public IPrinterProperty<LaserOnTimeValues> LaserOnTime { get; } = new FakePrinterProperty<LaserOnTimeValues>(new LaserOnTimeValues(30));

    public IPrinterProperty<LaserAdjustmentValues> LaserOnTimeAdjustments { get; } = new FakePrinterProperty<LaserAdjustmentValues>(new LaserAdjustmentValues(0, 0, 0, 0, 0, 0, 0, 0));

    public IPrinterProperty<byte> LaserPower { get; } = new FakePrinterProperty<byte>();

    /// <summary>
    /// This is settable, but changing it does not resize the assignments or adjustments above.
    /// </summary>
    public LaserCount ModelLaserCount { get; set; } = new LaserCount(8);
}
