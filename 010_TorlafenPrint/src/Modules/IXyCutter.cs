/*
 * Cutter settings. IXyCutter exposes each setting as a printer property with a typed value. For
 * most of these settings, IXyCutterContract supplies an overloaded pair: one takes the new value
 * and builds a command, and the other takes a status and reads the value. The raw types line up
 * with the properties; for example, the ushort factory offsets are wrapped in a Count1200 length,
 * and the sbyte user and HPGL offsets in a Count300 length.
 */
using Torlafen.Print.Primitives.IntegerResolution;
using Torlafen.Print.Primitives.IntegerResolution.Granularity;
using Torlafen.Print.PrinterDefinitions;
using System.Threading.Tasks;
using UnitsNet;

namespace Torlafen.Print.Modules
{
    public interface IXyCutter
    {
        IPrinterProperty<bool> AbortCutOnCoverOpen { get; }
        /// <summary>
        /// Adjustment factors and pressure offsets stay plain sbyte, -128 to 127, with no unit
        /// type, while the offsets and label gap carry a length resolution.
        /// </summary>
        IPrinterProperty<sbyte> FactoryAdjustmentFactor { get; }
        IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryCutterOffset { get; }
        IPrinterProperty<byte> FactoryCuttingPressure { get; }
        IPrinterProperty<LengthResolution<ushort, Count1200>> FactoryHorizontalOffset { get; }
        IPrinterProperty<sbyte> ForwardPressureOffset { get; }
        IPrinterProperty<LengthResolution<sbyte, Count300>> HpglHorizontalOffset { get; }
        IPrinterProperty<LengthResolution<sbyte, Count300>> HpglVerticalOffset { get; }
        IPrinterProperty<LengthResolution<byte,Count300>> LabelGap { get; }
        IPrinterProperty<sbyte> LeftToRightPressureOffset { get; }
        IPrinterProperty<sbyte> ReversePressureOffset { get; }
        IPrinterProperty<sbyte> RightToLeftPressureOffset { get; }
        IPrinterProperty<bool> SideCutEnabled { get; }
        IPrinterProperty<sbyte> UserAdjustmentFactor { get; }
        IPrinterProperty<LengthResolution<sbyte, Count300>> UserCutterOffset { get; }
        IPrinterProperty<sbyte> UserCuttingPressure { get; }
        IPrinterProperty<LengthResolution<sbyte, Count300>> UserHorizontalOffset { get; }
        Task<bool> StartKnifeDownCalibration();
    }

    public interface IXyCutterContract<TStatus,TCommand>
    {
        bool HasSideCutSetting { get; }
        /// <summary>
        /// This setter and the SideCutEnabled setter take the current status along with the bool,
        /// unlike the other setters, which need only the value.
        /// </summary>
        TCommand AbortCutOnCoverOpen(bool value, TStatus status);
        bool AbortCutOnCoverOpen(TStatus status);
        /// <summary>
        /// Cutting pressure is an unsigned byte here, matching FactoryCuttingPressure, while
        /// UserCuttingPressure is signed, -128 to 127, matching the property of that name.
        /// </summary>
        TCommand CuttingPressure(byte value);
        byte CuttingPressure(TStatus status);
        TCommand FactoryXyCutterAdjustmentFactor(sbyte value);
        sbyte FactoryXyCutterAdjustmentFactor(TStatus status);
        /// <summary>
        /// Factory offsets are ushort, 0 to 65535. User offsets are sbyte, so they can move in
        /// either direction but only by -128 to 127 units.
        /// </summary>
        TCommand FactoryXyCutterOffset(ushort value);
        ushort FactoryXyCutterOffset(TStatus status);
        TCommand FactoryXyHorizontalOffset(ushort value);
        ushort FactoryXyHorizontalOffset(TStatus status);
        TCommand ForwardPressureOffset(sbyte value);
        sbyte ForwardPressureOffset(TStatus status);
        TCommand HpglHorizontalOffset(sbyte value);
        sbyte HpglHorizontalOffset(TStatus status);
        TCommand HpglVerticalOffset(sbyte value);
        sbyte HpglVerticalOffset(TStatus status);
        /// <summary>
        /// This is the only command in the contract built with no arguments at all.
        /// </summary>
        TCommand KnifeDownCalibrationCommand();
        /// <summary>
        /// The byte type here matches LabelGap, a byte length in Count300 units.
        /// </summary>
        byte LabelGapAdder(TStatus status);
        TCommand LabelGapAdder(byte value);
        TCommand LeftToRightPressureOffset(sbyte value);
        sbyte LeftToRightPressureOffset(TStatus status);
        TCommand ReversePressureOffset(sbyte value);
        sbyte ReversePressureOffset(TStatus status);
        TCommand RightToLeftPressureOffset(sbyte value);
        sbyte RightToLeftPressureOffset(TStatus status);
        TCommand SideCutEnabled(bool value, TStatus status);
        bool SideCutEnabled(TStatus status);
        TCommand UserCuttingPressure(sbyte value);
        sbyte UserCuttingPressure(TStatus status);
        TCommand UserXyCutterAdjustFactor(sbyte value);
        sbyte UserXyCutterAdjustFactor(TStatus status);
        TCommand UserXyCutterOffset(sbyte value);
        sbyte UserXyCutterOffset(TStatus status);
        TCommand UserXyHorizontalOffset(sbyte value);
        sbyte UserXyHorizontalOffset(TStatus status);
    }
}
