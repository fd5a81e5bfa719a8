/*
 * Exposes the XY cutter's tuning settings as printer properties and starts knife-down calibration.
 * Every property is rebuilt on each access. Its getter reads one value out of the cached status
 * through the contract, and its setter passes the new value to the contract, so only the contract
 * knows where each setting lives in the status or command. Length settings wrap the raw contract
 * count in LengthResolution when read and hand back only its Count when written. The calibration
 * command goes straight to the printer rather than through any property.
 */
#nullable disable
using JetBrains.Annotations;
using Torlafen.Common.Logging;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;
using System.Threading.Tasks;

namespace Torlafen.Print.Modules
{
  public class XyCutter<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, IXyCutter where TStatus : struct where TCommand : IPrinterCommand
  {
    /// <summary>
    /// The contract is fixed here and never replaced. Every property and the calibration command go
    /// through it, while the printer and trace are handed to the base module.
    /// </summary>
    internal XyCutter(IXyCutterContract<TStatus, TCommand> contract, IManagedInterface<TStatus, TCommand> printer, ITrace trace) : base(printer, trace)
    {
      Contract = contract;
    }

    private IXyCutterContract<TStatus, TCommand> Contract { get; }

    /// <summary>
    /// Built as a FlagProperty instead of through CreateProperty. Its setter gets the current
    /// status as well as the new flag and passes both to the contract, unlike the single-argument
    /// setters below.
    /// </summary>
    [PublicAPI]
    public IPrinterProperty<bool> AbortCutOnCoverOpen => new FlagProperty<TStatus, TCommand, bool>(
        "Abort Cut on Cover Open",
        Printer,
        status => Contract.AbortCutOnCoverOpen(status),
        (status, enabled) => Contract.AbortCutOnCoverOpen(enabled, status),
        Trace);

    [PublicAPI]
    public IPrinterProperty<sbyte> FactoryAdjustmentFactor => CreateProperty(
    "Factory Adjustment Factor",
      status => Contract.FactoryXyCutterAdjustmentFactor(status),
      Contract.FactoryXyCutterAdjustmentFactor);

    /// <summary>
    /// The raw ushort count from the status is wrapped as a LengthResolution; writing drops the
    /// wrapper and sends only value.Count.
    /// </summary>
    [PublicAPI]
    public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryCutterOffset => CreateProperty(
      "Factory XY Cutter Distance",
      status => new LengthResolution<ushort, Count1200>(Contract.FactoryXyCutterOffset(status)),
      value => Contract.FactoryXyCutterOffset(value.Count));

    [PublicAPI]
    public IPrinterProperty<byte> FactoryCuttingPressure => CreateProperty(
      "Factory Cutting Pressure",
      status => Contract.CuttingPressure(status),
      Contract.CuttingPressure);

    [PublicAPI]
    public IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryHorizontalOffset => CreateProperty(
      "Factory XY Horizontal Distance",
      status => new LengthResolution<ushort, Count1200>(Contract.FactoryXyHorizontalOffset(status)),
      value => Contract.FactoryXyHorizontalOffset(value.Count));

    [PublicAPI]
    public IPrinterProperty<sbyte> ForwardPressureOffset => CreateProperty(
    "Forward Pressure Offset",
      status => Contract.ForwardPressureOffset(status),
      Contract.ForwardPressureOffset);

    /// <summary>
    /// Signed counts let these HPGL offsets go either way, and the sbyte limits them to -128..127
    /// counts.
    /// </summary>
    [PublicAPI]
    public IPrinterProperty<LengthResolution<sbyte, Count300>> HpglHorizontalOffset => CreateProperty(
        "HPGL Horizontal Offset",
        status => new LengthResolution<sbyte, Count300>(Contract.HpglHorizontalOffset(status)),
        value => Contract.HpglHorizontalOffset(value.Count));

    [PublicAPI]
    public IPrinterProperty<LengthResolution<sbyte, Count300>> HpglVerticalOffset => CreateProperty(
        "HPGL Vertical Offset",
        status => new LengthResolution<sbyte, Count300>(Contract.HpglVerticalOffset(status)),
        value => Contract.HpglVerticalOffset(value.Count));

    [PublicAPI]
    public IPrinterProperty<LengthResolution<byte, Count300>> LabelGap => CreateProperty(
      "Label Gap",
      status => new LengthResolution<byte, Count300>(Contract.LabelGapAdder(status)),
      value => Contract.LabelGapAdder(value.Count));

    [PublicAPI]
    public IPrinterProperty<sbyte> LeftToRightPressureOffset => CreateProperty(
    "Left to Right Pressure Offset",
      status => Contract.LeftToRightPressureOffset(status),
      Contract.LeftToRightPressureOffset);

    [PublicAPI]
    public IPrinterProperty<sbyte> ReversePressureOffset => CreateProperty(
    "Reverse Pressure Offset",
      status => Contract.ReversePressureOffset(status),
      Contract.ReversePressureOffset);

    [PublicAPI]
    public IPrinterProperty<sbyte> RightToLeftPressureOffset => CreateProperty(
    "Right to Left Pressure Offset",
      status => Contract.RightToLeftPressureOffset(status),
      Contract.RightToLeftPressureOffset);

    /// <summary>
    /// Same two-argument setter pattern as AbortCutOnCoverOpen.
    /// </summary>
    [PublicAPI]
    public IPrinterProperty<bool> SideCutEnabled => new FlagProperty<TStatus, TCommand, bool>(
        "Side Cut Enabled",
        Printer,
        status => Contract.SideCutEnabled(status),
        (status, value) => Contract.SideCutEnabled(value, status),
        Trace);

    [PublicAPI]
    public IPrinterProperty<sbyte> UserAdjustmentFactor => CreateProperty(
    "User Adjustment Factor",
      status => Contract.UserXyCutterAdjustFactor(status),
      Contract.UserXyCutterAdjustFactor);

    [PublicAPI]
    public IPrinterProperty<LengthResolution<sbyte, Count300>> UserCutterOffset => CreateProperty(
        "User XY Cutter Offset",
        status => new LengthResolution<sbyte, Count300>(Contract.UserXyCutterOffset(status)),
        value => Contract.UserXyCutterOffset(value.Count));

    /// <summary>
    /// Writes outside -32..32 inclusive fail the validation, so 32 passes while 33 or -33 do not.
    /// The factory pressure above has no such check.
    /// </summary>
    [PublicAPI]
    public IPrinterProperty<sbyte> UserCuttingPressure => CreateProperty(
         "User Cutting Pressure Offset",
         status => Contract.UserCuttingPressure(status),
         Contract.UserCuttingPressure).WithValidation(value => value <= 32 && value >= -32);

    [PublicAPI]
    public IPrinterProperty<LengthResolution<sbyte, Count300>> UserHorizontalOffset => CreateProperty(
        "User XY Horizontal Offset",
        status => new LengthResolution<sbyte, Count300>(Contract.UserXyHorizontalOffset(status)),
        value => Contract.UserXyHorizontalOffset(value.Count));

    /// <summary>
    /// Sends the contract's calibration bytes and returns the printer's send result without going
    /// through any property.
    /// </summary>
    [PublicAPI]
    public Task<bool> StartKnifeDownCalibration() => Printer.SafeSendByteCommandAsync(Contract.KnifeDownCalibrationCommand());
  }
}
