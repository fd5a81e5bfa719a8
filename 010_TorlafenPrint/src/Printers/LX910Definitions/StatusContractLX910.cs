/*
 * Adapts the LX910 printer to a set of generic contracts by mapping each request to either a field
 * of an LX910Status snapshot or a factory method of LX910ByteCommand. Readers take a status
 * already received from the device and return one of its fields, sometimes cast to a shared enum
 * or compared against a fixed value. Builders return a command object and send nothing themselves.
 * The class holds no state, so the only ordering that matters is for the system-mode setters,
 * which rebuild the mode byte from the status they are given. A few members give fixed answers
 * where the model lacks a feature.
 */
using System;
using Torlafen.Common;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Printers.LX910Definitions
{
    /// <summary>
    /// One stateless instance implements every listed contract, so callers can view the same object
    /// through whichever contract they need. The type arguments tie each contract to LX910Status as
    /// the input snapshot and LX910ByteCommand as the built command.
    /// </summary>
    public class StatusContractLX910 :
        IDieCutAlignmentContract<LX910Status, LX910ByteCommand>,
        IEdgeScanContract<LX910Status, LX910ByteCommand>,
        ICartridgeContract<LX910Status, LX910ByteCommand>,
        IDeviceInfoContract<LX910Status, LX910ByteCommand>,
        IErrorContract<LX910Status, ErrorFlagsLX910>,
        IFactoryDefaultsContract<LX910ByteCommand>,
        IFeedBehaviorDefinitions<LX910Status, LX910ByteCommand>,
        IFlashPageContract<LX910ByteCommand>,
        IFrhhContract<LX910Status, LX910ByteCommand>,
        ICoreContract<LX910Status>,
        ISTM32Contract<LX910Status>,
        ILabelFeedStatus<LX910Status, LX910ByteCommand>,
        ILoopSensorStatus<LX910Status, LX910ByteCommand>,
        IProductionStatus<LX910Status, LX910ByteCommand>,
        IStockFeedStatus<LX910Status, LX910ByteCommand>,
        IManagedContract<LX910Status>,
        IUsbSerialContract<LX910Status, LX910ByteCommand>
    {
        /// <summary>
        /// This is a plain enum cast with no range check, so bits that have no named
        /// ErrorFlagsLX910 member are kept in the result rather than rejected.
        /// </summary>
        public ErrorFlagsLX910 CastErrors(int errorFlags) => (ErrorFlagsLX910)errorFlags;

        /// <summary>
        /// The value is fixed at false and is never read from the status.
        /// </summary>
        public bool HasPowerupButton => false;

        public SystemStatus ParseStatus(LX910Status status) => StatusUtility.ParseSystemStatus(status.SystemStatus);

        /// <summary>
        /// Returns the raw status character without decoding it, while ParseStatus above decodes
        /// the same field through StatusUtility.
        /// </summary>
        public char SystemState(LX910Status status) => status.SystemStatus;

        #region Die Cut Alignment Adjustments
        /// <summary>
        /// Each adjustment comes as a pair of overloads: the LX910Status overload reads the current
        /// value and the value overload builds the matching SP command. Factory distances are
        /// unsigned ushort values. The user offsets further down are signed sbyte values from -128
        /// to 127, so they can shift in either direction.
        /// </summary>
        public ushort FactoryCutterDistance(LX910Status status) => status.FactoryCutterOffset;

        public LX910ByteCommand FactoryCutterDistance(ushort value)
                    => LX910ByteCommand.SP07_FactoryCutterDistance(value);

        public LX910ByteCommand FactoryHorizontalDistance(ushort value)
                    => LX910ByteCommand.SP03_FactoryHorizontalDistance(value);

        public ushort FactoryHorizontalDistance(LX910Status status) => status.FactoryHorzOffset;

        public ushort FactoryPresentDistance(LX910Status status) => status.FactoryPresentOffset;

        public LX910ByteCommand FactoryPresentDistance(ushort value)
                    => LX910ByteCommand.SP05_FactoryPresentDistance(value);

        public ushort FactoryTopOfFormDistance(LX910Status status) => status.FactoryTOFOffset;

        public LX910ByteCommand FactoryTopOfFormDistance(ushort value)
                    => LX910ByteCommand.SP01_FactoryTopOfFormDistance(value);

        public sbyte UserCutterOffset(LX910Status status) => status.CutterOffset;

        public LX910ByteCommand UserCutterOffset(sbyte value)
                    => LX910ByteCommand.SP16_UserCutterOffset(value);

        public LX910ByteCommand UserHorizontalOffset(sbyte value)
                    => LX910ByteCommand.SP14_UserHorizontalOffset(value);

        public sbyte UserHorizontalOffset(LX910Status status) => status.HorzOffset;

        public sbyte UserPresentOffset(LX910Status status) => status.PresentOffset;

        public LX910ByteCommand UserPresentOffset(sbyte value)
                    => LX910ByteCommand.SP15_UserPresentOffset(value);

        public sbyte UserTopOfFormOffset(LX910Status status) => status.TOFOffset;

        public LX910ByteCommand UserTopOfFormOffset(sbyte value)
                    => LX910ByteCommand.SP13_UserTopOfFormOffset(value);
        #endregion

        #region Edge Scan Adjustments & Status
        #region Getters (status)
        public byte GetAASensorCalibration(LX910Status status) => status.AASensorCal;

        public byte GetAASensorValue(LX910Status status) => status.AASensorValue;

        public byte GetScanEnabled(LX910Status status) => status.HorizontalScanEnabled;

        public byte GetScanSkipCount(LX910Status status) => status.EdgeScanLabels;
        #endregion

        #region Setters (commands)
        public LX910ByteCommand HorizontalScanEnabled(byte enabled)
            => LX910ByteCommand.SP34_HorizontalEdgeScanEnabled(enabled);

        public LX910ByteCommand HorizontalScanSkipCount(byte count)
            => LX910ByteCommand.SP29_HorizontalEdgeScanSkipCount(count);
        #endregion
        #endregion

        #region Historical Data Readings
        /// <summary>
        /// Only a stored value of exactly 1 counts as set; any other value, including other
        /// non-zero ones, gives false.
        /// </summary>
        public bool AlignmentNeededSet(LX910Status status) => status.AlignNeededCart == 1;

        /// <summary>
        /// The raw status value is cast with no validation, so an ID with no named
        /// AllowedCartridgeID member passes through unchanged.
        /// </summary>
        public AllowedCartridgeID AllowedCartridgeOemID(LX910Status status) => (AllowedCartridgeID)status.CartridgeOEMIDAllowed;

        public LogicalCartridgeID CartridgeID(LX910Status status) => (LogicalCartridgeID)status.CartridgeType;

        public CarrierStatus CartridgeStatus(LX910Status status) => status.CartridgeStatus;

        public byte HalfSecondsBetweenMaintenanceSpits(LX910Status status) => status.PenIdleTime;

        public AllowedCartridgeID InstalledCartridgeOemID(LX910Status status) => (AllowedCartridgeID)status.CartridgeOEMID;

        /// <summary>
        /// The printer counts as idle only when the status character is exactly 'I'; any other
        /// character, including a lowercase one, means not idle.
        /// </summary>
        public bool IsIdle(LX910Status status) => status.SystemStatus == 'I';

        public byte PagesBetweenMaintenanceWipes(LX910Status status) => status.NumLabelsPerWipe;

        public ushort PenCapTimeout(LX910Status status) => status.CapTimer;

        public LX910ByteCommand SetMaintenanceSpitsFrequency(byte secondFrequency)
            => LX910ByteCommand.SP20_PenIdleMaintenanceTimer(secondFrequency);

        public LX910ByteCommand SetMaintenanceWipesFrequency(byte pageFrequency)
            => LX910ByteCommand.SP31_NumberOfLabelsPerPenWipe(pageFrequency);

        public LX910ByteCommand SetPenCapTimeout(ushort secondTimeout)
            => LX910ByteCommand.SP17_PenCapTimer(secondTimeout);

        /// <summary>
        /// This is a read-modify-write of the mode byte. Every flag other than ShowAlignmentNeeded
        /// is copied from the given status, so that status must be current, or a stale snapshot
        /// will send back old values for flags such as UseOldPaperLoadMethod. The flag is the
        /// inverse of enabled: passing true clears ShowAlignmentNeeded and passing false sets it.
        /// </summary>
        public LX910ByteCommand SetSuppressAlignment(LX910Status status, bool enabled)
        {
            var newModes = status.SystemMode.SetByteEnumFlag(SystemModeFlagsLX910.ShowAlignmentNeeded, !enabled);
            return LX910ByteCommand.SP27_SystemModeControl((byte)newModes);
        }

        /// <summary>
        /// Reads the same flag inverted, matching SetSuppressAlignment: when the
        /// ShowAlignmentNeeded bit is absent, suppression is reported as on.
        /// </summary>
        public bool SuppressAlignmentNeeded(LX910Status status) => !status.SystemMode.HasFlag(SystemModeFlagsLX910.ShowAlignmentNeeded);
        #endregion

        #region Identification Readings
        public byte[] ErrorBytes(LX910Status status) => status.ErrorFlag;

        public byte ModelNumber(LX910Status status) => status.ModelNumber;

        public byte OEM(LX910Status status) => status.OEMID;

        public char ProductCode(LX910Status status) => status.RecordType;

        public int RecordNumber(LX910Status status) => status.RecordNum;
        #endregion

        #region Factory Default dependent commands
        public LX910ByteCommand ResetFactoryDefaultCommand() => LX910ByteCommand.C15_RestoreFactoryDefaults();

        public LX910ByteCommand SetFactoryDefaultCommand() => LX910ByteCommand.C16_SetFactoryDefaults();

        /// <summary>
        /// Splits the cartridge ID into two bytes, high byte first. For example, 0x1234 becomes
        /// highByte 0x12 and lowByte 0x34, and C17 receives them in that order after the model and
        /// OEM bytes.
        /// </summary>
        public LX910ByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge)
        {
            byte highByte = (byte)(oemCartridge >> 8);
            byte lowByte = (byte)(oemCartridge & 0xFF);
            return LX910ByteCommand.C17_SetSystemModelAndOems(modelNumber, OEM, highByte, lowByte);
        }
        #endregion

        #region Frequently requested
        public uint TotalPrints(LX910Status status) => status.TotalPrints;
        #endregion

        #region FRHH Contract
        public sbyte FrhhHorizontal(LX910Status status) => status.FeedSystemVertical;
        public sbyte FrhhVertical(LX910Status status) => status.VerticalCorrection;

        /// <summary>
        /// Horizontal adjustments are sent through SP36 and vertical ones through SP38, each as a
        /// signed byte.
        /// </summary>
        public LX910ByteCommand SetHorizontalFrhhCommand(sbyte value) => LX910ByteCommand.SP36_PrintFeedRateAdjustment(value);
        public LX910ByteCommand SetVerticalFrhhCommand(sbyte value) => LX910ByteCommand.SP38_PageLengthVerticalFeedAdjustment(value);

        #endregion
        #region IFeedBehaviorDefinitions<LX910Status, LX910ByteCommand>
        public bool GetEnableOldStyleFeed(LX910Status status)
        {
            var byteValue = status.SystemMode;
            return byteValue.HasFlag(SystemModeFlagsLX910.UseOldPaperLoadMethod);
        }

        /// <summary>
        /// Builds the same SP27 mode byte as SetSuppressAlignment, so each of these setters must
        /// start from the latest status. A command built from a snapshot taken before the other
        /// setter's change was applied would revert that change. Here enabled maps directly onto
        /// UseOldPaperLoadMethod, with no inversion.
        /// </summary>
        public LX910ByteCommand SetOldStyleFeedEnabled(LX910Status status, bool enabled)
        {
            var currentFlags = status.SystemMode;
            var newFlags = (byte)currentFlags.SetByteEnumFlag(SystemModeFlagsLX910.UseOldPaperLoadMethod, enabled);

            return LX910ByteCommand.SP27_SystemModeControl(newFlags);
        }
        #endregion
        #region HC11 Contract
        public char[] Hc11Checksum(LX910Status status) => status.ChecksumFW;

        public char[] Hc11VersionNumberAndDate(LX910Status status) => status.VersionDate;

        public byte PgaVersion(LX910Status status) => status.PGAVersion;
        #endregion

        #region Top of Form Modes
        /// <summary>
        /// Casts the enum to a byte for SP33; TOFSensorMode reads the value back already typed.
        /// </summary>
        public LX910ByteCommand SetTopOfFormCommand(TopOfFormSensorModes mode)
            => LX910ByteCommand.SP33_TopOfFormSensorMode((byte)mode);
        public byte TOFSensorCalibration(LX910Status status) => status.TOFSensorCal;

        public TopOfFormSensorModes TOFSensorMode(LX910Status status) => status.TOFSensorMode;

        public byte TopOfFormSensorHigh(LX910Status status) => status.SensorHighTOF;

        public byte TopOfFormSensorLow(LX910Status status) => status.SensorLowTOF;
        #endregion

        #region Cutter Maintenance
        public LX910ByteCommand LoopCalibrationCommand() => LX910ByteCommand.C27_ForceLoopCalibration();

        public byte MaxLoopCalibration(LX910Status status) => status.MaxLoopCal;

        public byte MidLoopCalibration(LX910Status status) => status.MidLoopCal;

        public byte MinLoopCalibration(LX910Status status) => status.MinLoopCal;
        #endregion

        #region LX Feed Test Commands
        public byte AverageSpeed(LX910Status status) => status.TestCycleAVGSpeed;

        public LX910ByteCommand CarrierMechanismTestCommand() => LX910ByteCommand.C29_CarrierMotorTestFunction();

        public LX910ByteCommand ClearChangeCountsCommand() => LX910ByteCommand.C14_ClearPrintAndPenChangeCounts();

        public LX910ByteCommand FeedMechanismTestCommand() => LX910ByteCommand.C30_FeedMechanismTestFunction();

        public byte NominalPWM(LX910Status status) => status.TestCyclePWMNominal;

        public byte VariationPWM(LX910Status status) => status.TestCyclePWMVariation;

        /// <summary>
        /// Passes the four bytes to C25 unchanged and in the given order, with no checking of
        /// direction, speed or distance values here.
        /// </summary>
        public LX910ByteCommand DoFeedMovement(byte direction, byte speedSelect, byte distance1, byte distance2)
            => LX910ByteCommand.C25_DoFeedMovements(direction, speedSelect, distance1, distance2);
        #endregion

        #region LX Sensor Calibration Commands
        public byte FeedSpeed(LX910Status status) => status.FeedSpeed;

        /// <summary>
        /// The value is fixed at true for this model and does not depend on the status.
        /// </summary>
        public bool IsCutterModel(LX910Status status) => true;

        /// <summary>
        /// Any non-zero media status counts as fed.
        /// </summary>
        public bool IsMediaFed(LX910Status status) => status.MediaStatus != 0;

        public byte MaxLabelSearchLength(LX910Status status) => status.MaxTOFSearchDistance;

        public byte PaperOutCalibration(LX910Status status) => status.PaperOutCal;

        public LX910ByteCommand PaperOutCalibrationCommand() => LX910ByteCommand.C19_CalibratePaperOut();

        public byte PaperOutSensorValue(LX910Status status) => status.PaperOutValue;

        public byte PresentCount(LX910Status status) => status.PresentCount;

        public StockPresentModes PresentMode(LX910Status status) => status.PresentMode;

        public byte PresentTimer(LX910Status status) => status.PresentDelay;

        public byte PrintSpeed(LX910Status status) => status.PrintSpeed;

        public byte ReverseSpeed(LX910Status status) => status.ReverseFeedSpeed;

        /// <summary>
        /// Roll feed speed is not supported. This reader reports 0, and the matching setter below
        /// throws InvalidOperationException, so a caller that builds that command gets an exception
        /// instead of a command.
        /// </summary>
        public byte RollFeedSpeed(LX910Status status) => 0;

        public LX910ByteCommand SetFeedSpeedCommand(byte value)
            => LX910ByteCommand.SP21_FeedForwardSpeedLimit(value);

        public LX910ByteCommand SetMaxSearchLengthCommand(byte value)
            => LX910ByteCommand.SP30_MaximumLabelLengthForSearch(value);

        public LX910ByteCommand SetPresentModeCommand(StockPresentModes value)
            => LX910ByteCommand.SP32_PresentMode((byte)value);

        public LX910ByteCommand SetPresentOnCountCommand(byte value)
            => LX910ByteCommand.SP26_NumberOfLabelsForPresentOnCount(value);

        public LX910ByteCommand SetPresentTimerCommand(byte value)
            => LX910ByteCommand.SP19_PresentTime(value);

        public LX910ByteCommand SetPrintSpeedCommand(byte value)
            => LX910ByteCommand.SP22_FeedPrintSpeedLimit(value);

        public LX910ByteCommand SetReverseSpeedCommand(byte value)
            => LX910ByteCommand.SP23_FeedReverseSpeedLimit(value);

        public LX910ByteCommand SetRollFeedSpeedCommand(byte value)
            => throw new InvalidOperationException("LX910 does not support setting of feed roll speed.");

        public LX910ByteCommand ToggleCutterCommand() => LX910ByteCommand.C2D_CutterTestFunction(0);
        #endregion

        #region IFlashPageContract
        /// <summary>
        /// Only builds the request command; nothing in this class reads the page that comes back.
        /// </summary>
        public LX910ByteCommand GetFlashPageData(byte page)
            => LX910ByteCommand.C12_RequestFlashPageData(page);

        /// <summary>
        /// The page number and data go to C11 together, and the data sequence is not checked here.
        /// </summary>
        public LX910ByteCommand SendFlashPageData(byte page, ByteSequence data)
            => LX910ByteCommand.C11_StoreFlashPageData(page, data);
        #endregion
        #region IUsbSerialContract
        /// <summary>
        /// Builds a new string from the status's character array, keeping every character as it is.
        /// </summary>
        public string GetUsbSerialNumber(LX910Status status) => new string(status.USBSerialNum);

        /// <summary>
        /// The three bytes go to C0C in the given order, with no further encoding.
        /// </summary>
        public LX910ByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3) => LX910ByteCommand.C0C_SetUsbSerialNumber(value1, value2, value3);
        #endregion

        #region ISTM32Contract Members
        /// <summary>
        /// Both STM32 readers return raw byte arrays from the status without decoding them.
        /// </summary>
        public byte[] Stm32FirmwareDate(LX910Status status) => status.Stm32FirmwareDate;

        public byte[] STM32Version(LX910Status status) => status.STM32FirmwareVersion;
        #endregion
    }
}
