/*
 * Maps a slide printer's raw status record onto the printer contracts the rest of the library
 * consumes, and builds the byte commands that write settings back. Readers take a
 * Slide2PrinterStatus snapshot and return one field, sometimes cast to an enum or turned into a
 * string. Writers return a SlidePrinterByteCommand from a static factory and send nothing
 * themselves. A setter never touches the status object, so a new value shows up in the getters
 * only after a fresh status is fetched. The preload mode setter is the only read-modify-write: it
 * builds the whole control-mode byte from the snapshot it is given.
 */
using System;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Modules.Ribbon;
using Torlafen.Print.Modules.OldRibbonDrive;
using Torlafen.Print.Modules.Slides;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.Slide;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;

namespace Torlafen.Print
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of printers and status snapshots;
    /// every result depends only on the arguments passed in.
    /// </summary>
    public class SlidePrinterContract :
        ICoreContract<Slide2PrinterStatus>,
        IManagedContract<Slide2PrinterStatus>,
        IErrorContract<Slide2PrinterStatus, ErrorFlags_SlidePrinter>,
        IUsbSerialContract<Slide2PrinterStatus, SlidePrinterByteCommand>,
        IRibbonContract<Slide2PrinterStatus, SlidePrinterByteCommand>,
        IOldRibbonDriveContract<Slide2PrinterStatus>,
        ISlideContract<Slide2PrinterStatus, SlidePrinterByteCommand>,
        IFlashPageContract<SlidePrinterByteCommand>,
        IFactoryDefaultsContract<SlidePrinterByteCommand>,
        IDeviceInfoContract<Slide2PrinterStatus, SlidePrinterByteCommand>
    {
        #region SLIDE SPECIFIC SECTION
        /// <summary>
        /// Casts the raw PrinterControlMode value straight to the flags enum with no validation.
        /// Bits the enum does not name survive the cast and are carried into the byte that
        /// SetPreloadMode writes back.
        /// </summary>
        public SystemModeFlags_Slide2 GetSystemMode(Slide2PrinterStatus status) =>
            (SystemModeFlags_Slide2)status.PrinterControlMode;

        /// <summary>
        /// Reinterprets a combined integer of error bits as ErrorFlags_SlidePrinter without any
        /// range check, so undefined bits stay set in the result.
        /// </summary>
        public ErrorFlags_SlidePrinter CastErrors(int errorFlags) => (ErrorFlags_SlidePrinter)errorFlags;
        /// <summary>
        /// Fixed capability flag: it is true for every slide printer, whatever the status says.
        /// </summary>
        public bool HasPowerupButton { get { return true; } }

        /// <summary>
        /// Parsed Status
        /// </summary>
        public SystemStatus ParseStatus(Slide2PrinterStatus status) =>
            StatusUtility.ParseSystemStatus(status.SystemBusy);

        /// <summary>
        /// System state
        /// </summary>
        public char SystemState(Slide2PrinterStatus status) => status.SystemBusy;

        /// <summary>
        /// Error Bytes
        /// </summary>
        public byte[] ErrorBytes(Slide2PrinterStatus status) => status.ErrorFlags;


        /// <summary>
        /// Model Number.
        /// </summary>
        public byte ModelNumber(Slide2PrinterStatus status) => status.ModelNum;

        /// <summary>
        /// OEM Number
        /// </summary>
        public byte OEM(Slide2PrinterStatus status) => status.OEMNumberForLockout;


        /// <summary>
        /// Product IF
        /// </summary>
        public char ProductCode(Slide2PrinterStatus status) => status.ProductID;

        /// <summary>
        /// Record Number
        /// </summary>
        public int RecordNumber(Slide2PrinterStatus status) => status.RecordNum;

        /// <summary>
        /// Reset Factory Defaults.
        /// </summary>
        public SlidePrinterByteCommand ResetFactoryDefaultCommand() =>
            SlidePrinterByteCommand.C15_RestoreFactoryDefaults();

        /// <summary>
        /// Save Factory Defaults.
        /// </summary>
        public SlidePrinterByteCommand SetFactoryDefaultCommand() =>
            SlidePrinterByteCommand.C16_SaveFactoryDefaults();

        /// <summary>
        /// Set system modle And OEM.
        /// </summary>
        public SlidePrinterByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge) =>
            SlidePrinterByteCommand.C17_SetSystemModelAndOem(modelNumber, OEM);

        /// <summary>
        /// Total Pages printed.
        /// </summary>
        public uint TotalPrints(Slide2PrinterStatus status) => status.TotalSlidesPrinted;


        /// <summary>
        /// Get Flash Page Data
        /// </summary>
        public SlidePrinterByteCommand GetFlashPageData(byte page) =>
            SlidePrinterByteCommand.C12_RequestFlashPageData(page);

        /// <summary>
        /// Set Flash Page Data
        /// </summary>
        public SlidePrinterByteCommand SendFlashPageData(byte page, ByteSequence data) =>
            SlidePrinterByteCommand.C11_StoreFlashPageData(page, data);

        /// <summary>
        /// Flash Checksum
        /// </summary>
        public char[] Hc11Checksum(Slide2PrinterStatus status) => status.FwChecksum;

        /// <summary>
        /// Version + Date
        /// </summary>
        public char[] Hc11VersionNumberAndDate(Slide2PrinterStatus status) => status.VersionDate;

        /// <summary>
        /// Pga Version
        /// </summary>
        public byte PgaVersion(Slide2PrinterStatus status) => status.PgaVersion;


        /// <summary>
        /// Get Usb Extra Serial Number
        /// </summary>
        public string GetUsbSerialNumber(Slide2PrinterStatus status) =>
            new string(status.UsbSerialNumber);

        /// <summary>
        /// Set Usb Extra Serial Number
        /// </summary>
        public SlidePrinterByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3) =>
            SlidePrinterByteCommand.C0C_SetUsbSerialForEnumeration(value1, value2, value3);

        /// <summary>
        /// Get blue pwm
        /// </summary>
        public byte GetBluePwm(Slide2PrinterStatus status) => status.BlueRibbonPWM;

        /// <summary>
        /// Blue Sensor value
        /// </summary>
        public byte GetBlueSensorValue(Slide2PrinterStatus status) => status.BlueRibbonValue;

        /// <summary>
        /// LED 1 Calibration
        /// </summary>
        public byte GetLed1Calibration(Slide2PrinterStatus status) => status.RibbonBlueCal;

        /// <summary>
        /// LED 2 Calibration
        /// </summary>
        public byte GetLed2Calibration(Slide2PrinterStatus status) => status.RibbonRedCal;

        /// <summary>
        /// Yellow PWM
        /// </summary>
        public byte GetYellowPwm(Slide2PrinterStatus status) => status.YelRibbonPWM;

        /// <summary>
        /// Yellow Sensor Value
        /// </summary>
        public byte GetYellowSensorValue(Slide2PrinterStatus status) => status.YelRibbonValue;

        /// <summary>
        /// Constant overage values for the ribbon contract. Black reports 200 and colour reports 0
        /// for every printer, and nothing in this class adjusts them.
        /// </summary>
        public int BlackRibbonOverage { get { return 200; } }
        public int ColorRibbonOverage { get { return 0; } }

        /// <summary>
        /// Parameterless command factories. Each returns the factory's command for toggling the
        /// head lifter, resetting the system or running ribbon calibration, without sending it.
        /// </summary>
        public SlidePrinterByteCommand DoPrintheadLifterToggle() => SlidePrinterByteCommand.C0A_ToggleHeadLifter();
        public SlidePrinterByteCommand DoResetPrinterCommand() => SlidePrinterByteCommand.C05_ResetSystem();
        public SlidePrinterByteCommand DoRibbonCalibrationCommand() => SlidePrinterByteCommand.C10_DoRibbonCalibration();

        /// <summary>
        /// Heat levels are raw bytes read straight from the status. The matching setters
        /// SetBlackHeatLevel and SetColorHeatLevel take the same byte range, 0 to 255.
        /// </summary>
        public byte GetBlackHeatLevel(Slide2PrinterStatus status) => status.DriverHeatLevelBlack;
        public byte GetColorHeatLevel(Slide2PrinterStatus status) => status.DriverHeatLevelColor;
        public char GetCoverOpenFlag(Slide2PrinterStatus status) => status.CoverFlag;
        /// <summary>
        /// Head resistance is the only 16-bit calibration value here, 0 to 65535. SetHeadResistance
        /// takes the same ushort range.
        /// </summary>
        public ushort GetHeadResistance(Slide2PrinterStatus status) => status.HeadResistance;
        /// <summary>
        /// Horizontal and top-of-form offsets are signed bytes, -128 to 127, so negative shifts are
        /// possible. Their setters accept the same sbyte range.
        /// </summary>
        public sbyte GetHorizontalOffset(Slide2PrinterStatus status) => status.HorizontalOffset;
        /// <summary>
        /// Decodes the control mode first, then tests only the PreloadMode bit. Any other mode bits
        /// have no effect on the answer.
        /// </summary>
        public bool GetPreloadModeEnabled(Slide2PrinterStatus status) => GetSystemMode(status).HasFlag(SystemModeFlags_Slide2.PreloadMode);
        /// <summary>
        /// The thermistor and voltage readings each come as a current value plus high and low
        /// bytes. All are returned raw, with no unit conversion.
        /// </summary>
        public byte GetPrintheadThermSensorHigh(Slide2PrinterStatus status) => status.PrintHeadThermValueHigh;
        public byte GetPrintheadThermSensorLow(Slide2PrinterStatus status) => status.PrintHeadThermValueLow;
        public byte GetPrintheadThermSensorValue(Slide2PrinterStatus status) => status.PrintHeadThermValue;
        public byte GetPrintHeadVoltage(Slide2PrinterStatus status) => status.PrintHeadVoltage;
        public byte GetPrintHeadVoltageHigh(Slide2PrinterStatus status) => status.PrintHeadVoltageHigh;
        public byte GetPrintHeadVoltageLow(Slide2PrinterStatus status) => status.PrintHeadVoltageLow;
        /// <summary>
        /// Color2 reads the CyanRibbonAdjust field and Mono2 reads MagentaRibbonAdjust. Both are
        /// signed adjustments, written back through SP08 and SP07 respectively.
        /// </summary>
        public sbyte GetRibbonBurnAdjustColor2(Slide2PrinterStatus status) => status.CyanRibbonAdjust;
        public sbyte GetRibbonBurnAdjustMono2(Slide2PrinterStatus status) => status.MagentaRibbonAdjust;
        /// <summary>
        /// Remaining ribbon panels come from the RibbonLeft field as a ushort.
        /// </summary>
        public ushort GetRibbonPanels(Slide2PrinterStatus status) => status.RibbonLeft;
        /// <summary>
        /// The ribbon serial is a 64-bit value, returned as stored in the status.
        /// </summary>
        public ulong GetRibbonSerial(Slide2PrinterStatus status) => status.RibbonSerialNumber;
        public byte GetRibbonType(Slide2PrinterStatus status) => status.RibbonType;
        public sbyte GetTopOfFormOffset(Slide2PrinterStatus status) => status.TofOffset;
        public SlidePrinterByteCommand SetBlackHeatLevel(byte value) => SlidePrinterByteCommand.SP12_BlackPrintHeat(value);
        public SlidePrinterByteCommand SetColorHeatLevel(byte value) => SlidePrinterByteCommand.SP13_ColorPrintHeat(value);
        public SlidePrinterByteCommand SetHeadResistance(ushort value) => SlidePrinterByteCommand.SP01_HeadResistance(value);
        public SlidePrinterByteCommand SetHorizontalOffset(sbyte value) => SlidePrinterByteCommand.SP11_HorizontalOffset(value);

        /// <summary>
        /// Rebuilds the full control-mode byte instead of sending a single bit. For example, if the
        /// status shows another mode flag set and PreloadMode clear, enabling preload produces a
        /// byte derived from that current mode with the PreloadMode bit changed.
        /// </summary>
        public SlidePrinterByteCommand SetPreloadMode(Slide2PrinterStatus status, bool enabled)
        {
            // The starting mode comes from the caller's status. That snapshot must reflect the
            // printer's current mode.
            SystemModeFlags_Slide2 flag = GetSystemMode(status);
            SystemModeFlags_Slide2 newmode = FlagUtilities.SetByteEnumFlag<SystemModeFlags_Slide2>(flag, SystemModeFlags_Slide2.PreloadMode, enabled);
            // The whole byte is written, so every bit other than PreloadMode is sent back exactly
            // as it was derived from the status passed in. A stale snapshot would write outdated
            // values of those bits to the printer.
            return SlidePrinterByteCommand.SP19_PrinterControlMode((byte)newmode);
        }

        public SlidePrinterByteCommand SetRibbonBurnAdjustColor2(sbyte value) => SlidePrinterByteCommand.SP08_Type2ColorRibbonHeatAdjustment(value);
        public SlidePrinterByteCommand SetRibbonBurnAdjustMono2(sbyte value) => SlidePrinterByteCommand.SP07_Type2MonoRibbonHeatAdjustment(value);
        public SlidePrinterByteCommand SetTopOfFormOffset(sbyte value) => SlidePrinterByteCommand.SP10_TofOffset(value);

        /// <summary>
        /// Stamps the preload command with the local date of the machine running this code, not the
        /// printer's date.
        /// </summary>
        public SlidePrinterByteCommand DoPreloadSlide(byte ribbonType, byte ribbonHeat)
        {
            // The clock is read once, so month, day and year all come from the same instant and
            // cannot straddle midnight.
            DateTime timeNow = DateTime.Now;
            byte month = (byte)timeNow.Month;
            byte day = (byte)timeNow.Day;
            // The "yy" format gives the last two digits of the year, 0 to 99, which always fits in
            // a byte.
            byte year = Convert.ToByte(timeNow.ToString("yy"));
            return SlidePrinterByteCommand.A51_16_PreloadSlide(ribbonType, ribbonHeat, month, day, year);
        }

        public SlidePrinterByteCommand DoSlideLoadAndEjectCycle() => SlidePrinterByteCommand.C0F_DoSlideLoadAndEjectCycle();

        public byte GetMediaType(Slide2PrinterStatus status) => status.MediaType;
        public byte GetOutputFlag(Slide2PrinterStatus status) => status.OutputFlag;
        public byte GetPrintingStatus(Slide2PrinterStatus status) => status.PrintingStatus;
        /// <summary>
        /// Supply and takeup sensors each expose an LED calibration byte plus separate high and low
        /// values and high and low counts, all raw.
        /// </summary>
        public byte GetRibbonSupplyLedCalibration(Slide2PrinterStatus status) => status.SupplySensorLEDCal;
        public byte GetRibbonSupplySensorHighCount(Slide2PrinterStatus status) => status.RibbonSupplyHighCount;
        public byte GetRibbonSupplySensorHighValue(Slide2PrinterStatus status) => status.RibbonSupplySensorHigh;
        public byte GetRibbonSupplySensorLowCount(Slide2PrinterStatus status) => status.RibbonSupplyLowCount;
        public byte GetRibbonSupplySensorLowValue(Slide2PrinterStatus status) => status.RibbonSupplySensorLow;
        public byte GetRibbonTakeupLedCalibration(Slide2PrinterStatus status) => status.TakeupSensorLEDCal;
        public byte GetRibbonTakeupSensorHighCount(Slide2PrinterStatus status) => status.RibbonTakeupHighCount;
        public byte GetRibbonTakeupSensorHighValue(Slide2PrinterStatus status) => status.RibbonTakeupSensorHighValue;
        public byte GetRibbonTakeupSensorLowCount(Slide2PrinterStatus status) => status.RibbonTakeupLowCount;
        public byte GetRibbonTakeupSensorLowValue(Slide2PrinterStatus status) => status.RibbonTakeupSensorLowValue;

        public byte GetSlideCartridgeRemovedFlag(Slide2PrinterStatus status) => status.SlideCartridgeRemovedFlag;
        public byte[] GetSlideCartridgeSerialNumber(Slide2PrinterStatus status) => status.SlideCartridgeSerialNumber;
        /// <summary>
        /// Slides left is reported as a ushort, but SetSlidesLeft accepts only a byte, so only
        /// counts from 0 to 255 can be written.
        /// </summary>
        public ushort GetSlidesLeft(Slide2PrinterStatus status) => status.SlidesLeft;
        /// <summary>
        /// Media type and slide count share the C0B command family, told apart by the 00 and 01
        /// sub-codes in the factory names.
        /// </summary>
        public SlidePrinterByteCommand SetMediaType(byte value) => SlidePrinterByteCommand.C0B_00_SetSlideType(value);
        public SlidePrinterByteCommand SetSlidesLeft(byte value) => SlidePrinterByteCommand.C0B_01_SetSlideCount(value);
        #endregion
    }
}
