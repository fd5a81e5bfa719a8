
/*
 * Maps a ribbon printer's status and commands. Getters read single fields from a struct status, so
 * each call works on a copy. Setters and Do methods build commands that must implement
 * IPrinterCommand. Offsets and burn adjustments are signed, -128 to 127, while heat levels, sensor
 * and voltage readings are unsigned bytes.
 */
namespace Torlafen.Print.Modules.Ribbon
{
    /// <summary>
    /// API contract
    /// </summary>
    public interface IRibbonContract<TStatus, TByteCommand> where TByteCommand : PrinterDefinitions.IPrinterCommand where TStatus : struct
    {
        /// <summary>
        /// These two properties take no status argument, unlike every getter below.
        /// </summary>
        int BlackRibbonOverage { get; }
        int ColorRibbonOverage { get; }
        TByteCommand DoPrintheadLifterToggle();
        TByteCommand DoResetPrinterCommand();
        byte GetBlackHeatLevel(TStatus status);
        byte GetColorHeatLevel(TStatus status);
        /// <summary>
        /// The cover flag is returned as a char, not as SPCoverFlag.
        /// </summary>
        char GetCoverOpenFlag(TStatus status);
        ushort GetHeadResistance(TStatus status);
        sbyte GetHorizontalOffset(TStatus status);
        byte GetPrintheadThermSensorHigh(TStatus status);
        byte GetPrintheadThermSensorLow(TStatus status);
        byte GetPrintheadThermSensorValue(TStatus status);
        byte GetPrintHeadVoltage(TStatus status);
        byte GetPrintHeadVoltageHigh(TStatus status);
        byte GetPrintHeadVoltageLow(TStatus status);
        sbyte GetRibbonBurnAdjustColor2(TStatus status);
        sbyte GetRibbonBurnAdjustMono2(TStatus status);
        ushort GetRibbonPanels(TStatus status);
        /// <summary>
        /// The ribbon serial is a ulong, eight bytes wide.
        /// </summary>
        ulong GetRibbonSerial(TStatus status);
        byte GetRibbonType(TStatus status);
        sbyte GetTopOfFormOffset(TStatus status);
        TByteCommand SetBlackHeatLevel(byte value);
        TByteCommand SetColorHeatLevel(byte value);
        TByteCommand SetHeadResistance(ushort value);
        TByteCommand SetHorizontalOffset(sbyte value);
        TByteCommand SetRibbonBurnAdjustColor2(sbyte value);
        TByteCommand SetRibbonBurnAdjustMono2(sbyte value);
        TByteCommand SetTopOfFormOffset(sbyte value);
        TByteCommand DoRibbonCalibrationCommand();
        byte GetBluePwm(TStatus status);
        byte GetBlueSensorValue(TStatus status);
        byte GetLed1Calibration(TStatus status);
        byte GetLed2Calibration(TStatus status);
        byte GetYellowPwm(TStatus status);
        byte GetYellowSensorValue(TStatus status);
    }
}
