/*
 * Adapts the LX500 printer to a set of generic contracts by mapping each contract member onto a
 * field of an LX500Status snapshot or onto a factory call on LX500ByteCommand. Query members only
 * read the status passed in, so their answers are only as current as that snapshot. Command
 * members build a command object and send nothing themselves. Many settings come in pairs: one
 * overload reads the current value from status and the other builds the command that changes it.
 * The class holds no fields, so one instance can serve any number of status objects.
 */
using System;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Printers.LX500Definitions
{
    /// <summary>
    /// Callers can hold this object through any one of these interfaces and get the same stateless
    /// mapping. A few members the LX500 lacks return a fixed value or throw
    /// InvalidOperationException.
    /// </summary>
    public class StatusContractLX500 : ICartridgeContract<LX500Status, LX500ByteCommand>,
                                       ICoreContract<LX500Status>,
                                       IDeviceInfoContract<LX500Status, LX500ByteCommand>,
                                       IDieCutAlignmentContract<LX500Status, LX500ByteCommand>,
                                       IErrorContract<LX500Status, ErrorFlagsLX500>,
                                       IFactoryDefaultsContract<LX500ByteCommand>,
                                       IFlashPageContract<LX500ByteCommand>,
                                       ILabelFeedStatus<LX500Status, LX500ByteCommand>,
                                       IManagedContract<LX500Status>,
                                       ISTM32Contract<LX500Status>,
                                       IStockFeedStatus<LX500Status, LX500ByteCommand>,
                                       IUsbSerialContract<LX500Status, LX500ByteCommand>,
                                       IVirtualButtonContract<LX500ByteCommand>
    {
        #region IPrinterContract<>

        /// <summary>Unused for LX
        /// </summary>
        public bool HasPowerupButton => false;

        #endregion

        #region ICapabilitiesContract

        /// <summary>
        /// A plain cast with no range check, so bits with no named ErrorFlagsLX500 member are kept
        /// as they are rather than rejected.
        /// </summary>
        public ErrorFlagsLX500 CastErrors(int errorFlags) => (ErrorFlagsLX500)errorFlags;

        #region System Commands

        /// <summary>
        /// Each setting below has two overloads: the one taking LX500Status reads the stored value,
        /// and the one taking a number builds the SP command that writes it. Factory distances are
        /// unsigned 16-bit (0 to 65535), while the user offsets further down are signed bytes (-128
        /// to 127), so a user offset can be negative.
        /// </summary>
        public ushort FactoryCutterDistance(LX500Status status) => status.FactoryCutterOffset;
        public LX500ByteCommand FactoryCutterDistance(ushort value) => LX500ByteCommand.SP07_FactoryCutterDistance(value);

        public LX500ByteCommand FactoryHorizontalDistance(ushort value) => LX500ByteCommand.SP03_FactoryHorizontalDistance(value);
        public ushort FactoryHorizontalDistance(LX500Status status) => status.FactoryHorzOffset;

        public ushort FactoryPresentDistance(LX500Status status) => status.FactoryPresentOffset;
        public LX500ByteCommand FactoryPresentDistance(ushort value) => LX500ByteCommand.SP05_FactoryPresentDistance(value);

        public ushort FactoryTopOfFormDistance(LX500Status status) => status.FactoryTOFOffset;
        public LX500ByteCommand FactoryTopOfFormDistance(ushort value) => LX500ByteCommand.SP01_FactoryTopOfFormDistance(value);

        public sbyte UserCutterOffset(LX500Status status) => status.CutterOffset;
        public LX500ByteCommand UserCutterOffset(sbyte value) => LX500ByteCommand.SP16_UserCutterOffset(value);

        public LX500ByteCommand UserHorizontalOffset(sbyte value) => LX500ByteCommand.SP14_UserHorizontalOffset(value);
        public sbyte UserHorizontalOffset(LX500Status status) => status.HorzOffset;

        public sbyte UserPresentOffset(LX500Status status) => status.PresentOffset;
        public LX500ByteCommand UserPresentOffset(sbyte value) => LX500ByteCommand.SP15_UserPresentOffset(value);

        public sbyte UserTopOfFormOffset(LX500Status status) => status.TOFOffset;
        public LX500ByteCommand UserTopOfFormOffset(sbyte value) => LX500ByteCommand.SP13_UserTopOfFormOffset(value);

        #endregion

        #region Cartridge Status Commands

        /// <summary>
        /// Only an exact value of 1 counts; 0, 2 or any other byte gives false.
        /// </summary>
        public bool AlignmentNeededSet(LX500Status status) => status.AlignNeededCart == 1;

        /// <summary>
        /// The raw status byte is cast straight to the enum with no check, so an unknown ID comes
        /// back as an unnamed enum value.
        /// </summary>
        public AllowedCartridgeID AllowedCartridgeOemID(LX500Status status) => (AllowedCartridgeID)status.CartridgeOEMIDAllowed;

        /// <summary>
        /// True whenever the PenInInstallPosition bit is set, whatever other CarrierStatus bits are
        /// also set.
        /// </summary>
        public bool CanChangeCartridge(LX500Status status) => status.CartridgeStatus.HasFlag(CarrierStatus.PenInInstallPosition);

        /// <summary>
        /// Same unchecked cast as the OEM ID members.
        /// </summary>
        public LogicalCartridgeID CartridgeID(LX500Status status) => (LogicalCartridgeID)status.CartridgeType;

        public CarrierStatus CartridgeStatus(LX500Status status) => status.CartridgeStatus;

        public byte HalfSecondsBetweenMaintenanceSpits(LX500Status status) => status.PenIdleTime;

        public AllowedCartridgeID InstalledCartridgeOemID(LX500Status status) => (AllowedCartridgeID)status.CartridgeOEMID;

        /// <summary>
        /// Compares against the single character 'I'; ParseStatus below gives the decoded state
        /// instead.
        /// </summary>
        public bool IsIdle(LX500Status status) => status.SystemStatus == 'I';

        public byte PagesBetweenMaintenanceWipes(LX500Status status) => status.NumLabelsPerWipe;

        public ushort PenCapTimeout(LX500Status status) => status.CapTimer;

        /// <summary>
        /// These setters write one value into the system page at the given byte offset; the offset
        /// alone selects which setting is changed, so it must not be altered independently of the
        /// printer's page layout.
        /// </summary>
        public LX500ByteCommand SetMaintenanceSpitsFrequency(byte secondFrequency) => LX500ByteCommand.SystemPageBuilder().Build(offset: 20, secondFrequency);

        public LX500ByteCommand SetMaintenanceWipesFrequency(byte pageFrequency) => LX500ByteCommand.SystemPageBuilder().Build(offset: 31, pageFrequency);

        /// <summary>
        /// Uses the ushort overload of Build, unlike the byte values written at offsets 20 and 31.
        /// </summary>
        public LX500ByteCommand SetPenCapTimeout(ushort secondTimeout) => LX500ByteCommand.SystemPageBuilder().Build(offset: 17, secondTimeout);

        public LX500ByteCommand SetSuppressAlignment(LX500Status status, bool enabled)
        {
            // The new mode byte starts from status.SystemMode, so only the
            // SuppressAlignmentNeededFlag bit changes and every other mode bit is written back as
            // it was read; a stale status would write its stale bits back to the printer.
            var systemMode = FlagUtilities.SetByteEnumFlag(status.SystemMode, SystemModeFlagsLX500.SuppressAlignmentNeededFlag, enabled);
            // The whole mode byte is written at offset 27, not just the one flag.
            return LX500ByteCommand.SystemPageBuilder().Build(offset: 27, (byte)systemMode);
        }

        /// <summary>
        /// Reads the same flag SetSuppressAlignment changes, so a fresh status is needed to see the
        /// effect of that command.
        /// </summary>
        public bool SuppressAlignmentNeeded(LX500Status status) => status.SystemMode.HasFlag(SystemModeFlagsLX500.SuppressAlignmentNeededFlag);
        #endregion
        #endregion
        #region ICoreContract

        public byte[] ErrorBytes(LX500Status status) => status.ErrorFlag;

        public byte ModelNumber(LX500Status status) => status.ModelNumber;

        public byte OEM(LX500Status status) => status.OEMID;

        public char ProductCode(LX500Status status) => status.RecordType;

        public int RecordNumber(LX500Status status) => status.RecordNum;

        public LX500ByteCommand ResetFactoryDefaultCommand() => LX500ByteCommand.C15_RestoreFactoryDefaultsFromFlash();

        public LX500ByteCommand SetFactoryDefaultCommand() => LX500ByteCommand.C16_SetFactoryDefaultsToFlash();

        public LX500ByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge)
        {
            // Splits the 16-bit cartridge ID into two bytes, high byte first in the argument list;
            // for example 0x1234 gives cartridgeMsb 0x12 and cartridgeLsb 0x34.
            var cartridgeMsb = (byte)(oemCartridge >> 8);
            var cartridgeLsb = (byte)(oemCartridge & 0xFF);

            return LX500ByteCommand.C17_SetSystemModelAndOems(modelNumber, OEM, cartridgeMsb, cartridgeLsb);
        }

        public uint TotalPrints(LX500Status status) => status.TotalPrints;

        #endregion

        #region IDeviceInfoContract

        public char[] Hc11Checksum(LX500Status status) => status.ChecksumFW;

        public char[] Hc11VersionNumberAndDate(LX500Status status) => status.VersionDate;

        public byte PgaVersion(LX500Status status) => status.PGAVersion;

        #endregion

        #region IOTopOfFormContract

        /// <summary>
        /// Builds a print header with only TofSensorSelect set from the mode's numeric value; every
        /// other header field keeps the value a new LX500PrintHeader starts with.
        /// </summary>
        public LX500ByteCommand SetTopOfFormCommand(TopOfFormSensorModes mode) => LX500ByteCommand.PrintHeaderCommand(new LX500PrintHeader() { TofSensorSelect = (byte)mode });

        public byte TOFSensorCalibration(LX500Status status) => status.TOFSensorCal;

        public TopOfFormSensorModes TOFSensorMode(LX500Status status) => status.TOFSensorMode;

        public byte TopOfFormSensorHigh(LX500Status status) => status.TOFSensorValue;
        public byte TopOfFormSensorLow(LX500Status status) => status.TOFSensorValue;

        #endregion
        #region ISTM32FeedContract

        public byte[] Stm32FirmwareDate(LX500Status status) => new byte[] { 0x01, 0x31, 0x19 };

        public byte[] STM32Version(LX500Status status) => status.STM32FirmwareVersion;

        #endregion
        #region IStockMovementContract

        /// <summary>
        /// Always throws, so code using the contract must not call this for an LX500.
        /// </summary>
        public LX500ByteCommand DoFeedMovement(byte direction, byte speedSelect, byte distance1, byte distance2) => throw new InvalidOperationException("LX500 does not support feed movement.");

        public byte FeedSpeed(LX500Status status) => status.FeedSpeed;

        /// <summary>
        /// Cutter capability comes from the same SystemMode flags as alignment suppression, not
        /// from a separate field.
        /// </summary>
        public bool IsCutterModel(LX500Status status) => status.SystemMode.HasFlag(SystemModeFlagsLX500.CutterSystem);

        /// <summary>
        /// The flag is cast to byte, so any nonzero value, not just 1, counts as media fed.
        /// </summary>
        public bool IsMediaFed(LX500Status status) => (byte)status.PaperPresentFlag != 0x00;

        public byte MaxLabelSearchLength(LX500Status status) => status.MaxTOFSearchDistance;

        #region Calibration

        public byte PaperOutCalibration(LX500Status status) => status.PaperOutCal;

        public LX500ByteCommand PaperOutCalibrationCommand() => LX500ByteCommand.C19_DoPaperOutCalibration();

        public byte PaperOutSensorValue(LX500Status status) => status.PaperOutSensorValue;

        #endregion

        public byte PresentCount(LX500Status status) => status.PresentCount;

        public StockPresentModes PresentMode(LX500Status status) => status.PresentMode;

        public byte PresentTimer(LX500Status status) => status.PresentDelay;

        public byte PrintSpeed(LX500Status status) => status.PrintSpeed;

        public byte ReverseSpeed(LX500Status status) => status.ReverseFeedSpeed;

        /// <summary>
        /// Always 0 whatever the status holds; the matching setter throws, so this value cannot be
        /// changed through this class.
        /// </summary>
        public byte RollFeedSpeed(LX500Status status) => 0;

        public LX500ByteCommand SetFeedSpeedCommand(byte value) => LX500ByteCommand.SP21_FeedForwardSpeedLimit(value);

        public LX500ByteCommand SetMaxSearchLengthCommand(byte value) => LX500ByteCommand.SP30_MaximumLabelLengthForTofSearch(value);

        /// <summary>
        /// Same single-field print header approach as SetTopOfFormCommand, here carrying only the
        /// present mode.
        /// </summary>
        public LX500ByteCommand SetPresentModeCommand(StockPresentModes value) => LX500ByteCommand.PrintHeaderCommand(new LX500PrintHeader()
        {
            PresentMode = (byte)value,
        });

        public LX500ByteCommand SetPresentOnCountCommand(byte value) => LX500ByteCommand.SP26_NumberOfLabelsForPresentOnCount(value);

        /// <summary>
        /// Also a print header with one field set: the timer goes into PresentCutDelay, while
        /// PresentTimer reads status.PresentDelay.
        /// </summary>
        public LX500ByteCommand SetPresentTimerCommand(byte value) => LX500ByteCommand.PrintHeaderCommand(new LX500PrintHeader() { PresentCutDelay = Convert.ToByte(value) });

        public LX500ByteCommand SetPrintSpeedCommand(byte value) => LX500ByteCommand.SP22_FeedPrintSpeedLimit(value);

        public LX500ByteCommand SetReverseSpeedCommand(byte value) => LX500ByteCommand.SP23_FeedReverseSpeedLimit(value);

        public LX500ByteCommand SetRollFeedSpeedCommand(byte value) => throw new InvalidOperationException("LX500 does not support setting of feed roll speed.");

        public LX500ByteCommand ToggleCutterCommand() => LX500ByteCommand.C0A_ToggleClampCutterPosition();

        #endregion
        #region IFlashPageContract

        public LX500ByteCommand GetFlashPageData(byte page) => LX500ByteCommand.C12_RequestFlashPageData(page);

        public LX500ByteCommand SendFlashPageData(byte page, ByteSequence data) => LX500ByteCommand.C11_StoreFlashPageData(page, data);

        #endregion
        #region IUsbSerialContract

        /// <summary>
        /// Builds the string from every character of USBSerialNum, so any padding characters in the
        /// array stay in the result.
        /// </summary>
        public string GetUsbSerialNumber(LX500Status status) => new string(status.USBSerialNum);

        /// <summary>
        /// The three bytes go to the command unchanged and in the order given.
        /// </summary>
        public LX500ByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3) => LX500ByteCommand.C0C_SetUsbSerialForEnumeration(value1, value2, value3);

        #endregion

        #region Virtual Buttons
        /// <summary>
        /// Each virtual button sends the same extended key-press command with its own key code (2,
        /// 4 or 1), so swapping codes swaps which button each method presses.
        /// </summary>
        public LX500ByteCommand FeedButtonCommand() => LX500ByteCommand.CExt6D_SetKeyPress(2);
        public LX500ByteCommand PauseButtonCommand() => LX500ByteCommand.CExt6D_SetKeyPress(4);

        public LX500ByteCommand UnloadButtonCommand() => LX500ByteCommand.CExt6D_SetKeyPress(1);

        #endregion

        #region Status helpers (LX non-contract)
        /// <summary>
        /// Decodes the raw status character through StatusUtility; SystemState below returns the
        /// same character undecoded.
        /// </summary>
        public SystemStatus ParseStatus(LX500Status status) => StatusUtility.ParseSystemStatus(status.SystemStatus);

        /// <summary>Get the raw status character from the printer
        /// </summary>
        public char SystemState(LX500Status status) => status.SystemStatus;

        #endregion
    }
}
