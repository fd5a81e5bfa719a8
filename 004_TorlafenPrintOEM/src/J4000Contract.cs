/*
 * Maps the J4000 printer onto a set of capability contracts by reading raw fields out of a
 * J4000Status snapshot and by wrapping LX910 byte commands in J4000ByteCommand. Most settings come
 * as an overload pair: the overload taking a status reads the current value, and the one taking a
 * value builds the command that writes it. Nothing is sent from here. The class holds no state of
 * its own, so every result depends only on its arguments. Methods that change system-mode flags
 * rebuild the whole mode byte from the status passed in, so that status should be recent.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.OEM.J4000Definitions;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// One class implements every contract with the same status and command types, so generic code
    /// can reach the J4000 through any single contract interface.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.OrderingRules",
        "SA1201:FileMayOnlyContainASingleType",
        Justification = "Contracts are interface implementations, all due to go public eventually.")]
    public class J4000Contract :
        ICoreContract<J4000Status>,
        ICartridgeContract<J4000Status, J4000ByteCommand>,
        IDeviceInfoContract<J4000Status, J4000ByteCommand>,
        IDieCutAlignmentContract<J4000Status, J4000ByteCommand>,
        IFactoryDefaultsContract<J4000ByteCommand>,
        IEdgeScanContract<J4000Status, J4000ByteCommand>,
        IErrorContract<J4000Status, ErrorFlagsLX910>,
        IFeedBehaviorDefinitions<J4000Status, J4000ByteCommand>,
        IFlashPageContract<J4000ByteCommand>,
        IFrhhContract<J4000Status, J4000ByteCommand>,
        ILabelFeedStatus<J4000Status, J4000ByteCommand>,
        INetworkContract<J4000Status, J4000ByteCommand>,
        ISTM32Contract<J4000Status>,
        IStockFeedStatus<J4000Status, J4000ByteCommand>,
        IUsbSerialContract<J4000Status, J4000ByteCommand>,
        IManagedContract<J4000Status>
    {
        // Interface cast useful for generic tests
        public ErrorFlagsLX910 CastErrors(int errorFlags) => (ErrorFlagsLX910)errorFlags;

        /// <summary>
        /// Returns the raw system status character; IsIdle treats 'I' as idle, and no other
        /// character is decoded here.
        /// </summary>
        public char SystemState(J4000Status status) => status.SystemStatus;

        /// <summary>
        /// Factory distances use ushort (0 to 65535), while the user offsets below use sbyte (-128
        /// to 127); each pair reads one status field or builds one SP command.
        /// </summary>
        public ushort FactoryCutterDistance(J4000Status status) => status.FactoryCutterDistance;
        /// <summary>
        /// Only builds the command; the caller must send it and read a fresh status before the
        /// matching getter shows the new value.
        /// </summary>
        public J4000ByteCommand FactoryCutterDistance(ushort value) => new J4000ByteCommand(LX910ByteCommand.SP07_FactoryCutterDistance(value));

        public J4000ByteCommand FactoryHorizontalDistance(ushort value) => new J4000ByteCommand(LX910ByteCommand.SP03_FactoryHorizontalDistance(value));
        public ushort FactoryHorizontalDistance(J4000Status status) => status.FactoryHorizontalDistance;

        public ushort FactoryPresentDistance(J4000Status status) => status.FactoryPresentDistance;
        public J4000ByteCommand FactoryPresentDistance(ushort value) => new J4000ByteCommand(LX910ByteCommand.SP05_FactoryPresentDistance(value));

        public ushort FactoryTopOfFormDistance(J4000Status status) => status.FactoryTopOfFormDistance;
        public J4000ByteCommand FactoryTopOfFormDistance(ushort value) => new J4000ByteCommand(LX910ByteCommand.SP01_FactoryTopOfFormDistance(value));

        /// <summary>
        /// Signed byte read straight from status; the setter below passes its value to SP16 with no
        /// range check beyond what sbyte allows.
        /// </summary>
        public sbyte UserCutterOffset(J4000Status status) => status.UserCutterOffset;

        public J4000ByteCommand UserCutterOffset(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP16_UserCutterOffset(value));

        public J4000ByteCommand UserHorizontalOffset(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP14_UserHorizontalOffset(value));
        public sbyte UserHorizontalOffset(J4000Status status) => status.UserHorizontalOffset;

        public sbyte UserPresentOffset(J4000Status status) => status.UserPresentOffset;
        public J4000ByteCommand UserPresentOffset(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP15_UserPresentOffset(value));

        public sbyte UserTopOfFormOffset(J4000Status status) => status.UserTopOfFormOffset;
        public J4000ByteCommand UserTopOfFormOffset(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP13_UserTopOfFormOffset(value));

        /// <summary>
        /// Checksum and version come back as raw character arrays, with no decoding or trimming.
        /// </summary>
        public char[] Hc11Checksum(J4000Status status) => status.FirmwareChecksum;

        public char[] Hc11VersionNumberAndDate(J4000Status status) => status.VersionNumberAndDate;

        public byte PgaVersion(J4000Status status) => status.PgaVersion;

        public byte[] Stm32FirmwareDate(J4000Status status) => status.STM32FirmwareDate;

        public byte[] STM32Version(J4000Status status) => status.STM32FirmwareVersion;

        /// <summary>
        /// The FRHH getters read the print-feed and page-length correction fields, and the setters
        /// below write those same settings through SP36 and SP38.
        /// </summary>
        public sbyte FrhhHorizontal(J4000Status status) => status.PrintFeedSystemCorrection;

        public sbyte FrhhVertical(J4000Status status) => status.PrintLengthVerticalCorrection;

        public J4000ByteCommand SetHorizontalFrhhCommand(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP36_PrintFeedRateAdjustment(value));

        public J4000ByteCommand SetVerticalFrhhCommand(sbyte value) => new J4000ByteCommand(LX910ByteCommand.SP38_PageLengthVerticalFeedAdjustment(value));

        /// <summary>
        /// Only a raw value of exactly 1 counts as needed; 0, 2 or any other value returns false.
        /// </summary>
        public bool AlignmentNeededSet(J4000Status status) => status.PenAlignmentNeeded == 1;

        /// <summary>
        /// Plain casts: a raw value with no matching enum member is still returned as that number,
        /// without error.
        /// </summary>
        public AllowedCartridgeID AllowedCartridgeOemID(J4000Status status) => (AllowedCartridgeID)status.AllowedCartridgeOemID;
        public LogicalCartridgeID CartridgeID(J4000Status status) => (LogicalCartridgeID)status.CartridgeType;

        public CarrierStatus CartridgeStatus(J4000Status status) => (CarrierStatus)status.CartridgeStatus;

        /// <summary>
        /// No scaling is applied: the raw pen-idle byte is returned as is, and
        /// SetMaintenanceSpitsFrequency writes the same setting through SP20.
        /// </summary>
        public byte HalfSecondsBetweenMaintenanceSpits(J4000Status status) => status.PenIdleTime;

        public AllowedCartridgeID InstalledCartridgeOemID(J4000Status status) => (AllowedCartridgeID)status.InstalledCartridgeOemID;

        public bool IsIdle(J4000Status status) => status.SystemStatus == 'I';

        /// <summary>
        /// Reads the labels-per-wipe field, which SetMaintenanceWipesFrequency writes through SP31.
        /// </summary>
        public byte PagesBetweenMaintenanceWipes(J4000Status status) => status.NumberLabelsPerWipe;

        public ushort PenCapTimeout(J4000Status status) => status.CapTimer;

        public J4000ByteCommand SetMaintenanceSpitsFrequency(byte secondFrequency) => new J4000ByteCommand(LX910ByteCommand.SP20_PenIdleMaintenanceTimer(secondFrequency));

        public J4000ByteCommand SetMaintenanceWipesFrequency(byte pageFrequency) => new J4000ByteCommand(LX910ByteCommand.SP31_NumberOfLabelsPerPenWipe(pageFrequency));

        public J4000ByteCommand SetPenCapTimeout(ushort secondTimeout) => new J4000ByteCommand(LX910ByteCommand.SP17_PenCapTimer(secondTimeout));

        /// <summary>
        /// Builds an SP27 command carrying a whole system-mode byte, derived from status.SystemMode
        /// with the suppress-alignment flag set to !enabled. If this and SetOldStyleFeedEnabled are
        /// both built from the same status, the second command sent drops the first one's change,
        /// so refresh the status between them.
        /// </summary>
        public J4000ByteCommand SetSuppressAlignment(J4000Status status, bool enabled)
        {
            //// NOTE that suppress is the inverse of enabled, since alignment is on by default.
            var suppress = status.SystemMode.SetByteEnumFlag(SystemModeFlagsLX910.SuppressAlignmentRoutine, !enabled);
            // The cast narrows the flags value to the single byte that SP27 takes.
            return new J4000ByteCommand(LX910ByteCommand.SP27_SystemModeControl((byte)suppress));
        }

        /// <summary>
        /// Inverted reading: returns true when the suppress flag is clear, which matches the
        /// enabled argument of SetSuppressAlignment.
        /// </summary>
        public bool SuppressAlignmentNeeded(J4000Status status) => !status.SystemMode.HasFlag(SystemModeFlagsLX910.SuppressAlignmentRoutine);

        public byte GetAASensorCalibration(J4000Status status) => status.AutoAlignmentSensorCalibration;

        public byte GetAASensorValue(J4000Status status) => status.AutoAlignmentSensorValue;

        /// <summary>
        /// Returns the raw enable byte; EdgeScanEnabled in the settings module treats any nonzero
        /// value as true.
        /// </summary>
        public byte GetScanEnabled(J4000Status status) => status.HorizontalScanEnable;

        public byte GetScanSkipCount(J4000Status status) => status.HorizontalEdgeScanSkipCount;

        /// <summary>
        /// Passes the byte through unchanged, with no conversion from bool, unlike
        /// SetEdgeScanEnabled in the settings module.
        /// </summary>
        public J4000ByteCommand HorizontalScanEnabled(byte enabled) => new J4000ByteCommand(LX910ByteCommand.SP34_HorizontalEdgeScanEnabled(enabled));

        public J4000ByteCommand HorizontalScanSkipCount(byte count) => new J4000ByteCommand(LX910ByteCommand.SP29_HorizontalEdgeScanSkipCount(count));

        public bool GetEnableOldStyleFeed(J4000Status status)
        {
            return status.SystemMode.HasFlag(SystemModeFlagsLX910.OldStyleFeed);
        }

        /// <summary>
        /// Same SP27 path as SetSuppressAlignment, but not inverted: enabled true sets the
        /// OldStyleFeed flag.
        /// </summary>
        public J4000ByteCommand SetOldStyleFeedEnabled(J4000Status status, bool enabled)
        {
            var systemMode = status.SystemMode.SetByteEnumFlag(SystemModeFlagsLX910.OldStyleFeed, enabled);
            return new J4000ByteCommand(LX910ByteCommand.SP27_SystemModeControl((byte)systemMode));
        }

        /// <summary>
        /// Page numbers are single bytes, 0 to 255, with no range check here.
        /// </summary>
        public J4000ByteCommand GetFlashPageData(byte page) => new J4000ByteCommand(LX910ByteCommand.C12_RequestFlashPageData(page));

        public J4000ByteCommand SendFlashPageData(byte page, ByteSequence data) => new J4000ByteCommand(LX910ByteCommand.C11_StoreFlashPageData(page, data));

        /// <summary>
        /// The enum is cast to its byte value for SP33; TOFSensorMode reads the mode back from
        /// status.
        /// </summary>
        public J4000ByteCommand SetTopOfFormCommand(TopOfFormSensorModes mode) => new J4000ByteCommand(LX910ByteCommand.SP33_TopOfFormSensorMode((byte)mode));

        public byte TOFSensorCalibration(J4000Status status) => status.TOFSensorCalibration;

        // Search support
        public TopOfFormSensorModes TOFSensorMode(J4000Status status) => status.TopOfFormSensorMode;

        // Things From PrinterConstants
        public byte TopOfFormSensorHigh(J4000Status status) => status.TopOfFormSensorHigh;

        public byte TopOfFormSensorLow(J4000Status status) => status.TopOfFormSensorLow;

        public byte MacOctet4(J4000Status status) => status.MacOctet4;

        public byte MacOctet5(J4000Status status) => status.MacOctet5;

        public byte MacOctet6(J4000Status status) => status.MacOctet6;

        /// <summary>
        /// Only the last three MAC octets can be read and written through this contract.
        /// </summary>
        public J4000ByteCommand SetMacAddressCommand(byte octet4, byte octet5, byte octet6) => new J4000ByteCommand(LX910ByteCommand.NewST07_StoreNewMacAddress(octet4, octet5, octet6));

        public byte[] ErrorBytes(J4000Status status) => status.ErrorFlags;

        public byte ModelNumber(J4000Status status) => status.ModelNumber;

        public byte OEM(J4000Status status) => status.OemId;

        public char ProductCode(J4000Status status) => status.RecordType;

        public int RecordNumber(J4000Status status) => status.RecordNumber;

        public J4000ByteCommand ResetFactoryDefaultCommand() => new J4000ByteCommand(LX910ByteCommand.C15_RestoreFactoryDefaults());

        public J4000ByteCommand SetFactoryDefaultCommand() => new J4000ByteCommand(LX910ByteCommand.C16_SetFactoryDefaults());

        /// <summary>
        /// Splits the 16-bit cartridge value into two bytes for C17.
        /// </summary>
        public J4000ByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge)
        {
            // BitConverter uses host byte order. On a little-endian host, 0x1234 gives carts
            // {0x34, 0x12}, so C17 receives 0x12 and then 0x34, high byte first.
            var carts = BitConverter.GetBytes(oemCartridge);
            return new J4000ByteCommand(LX910ByteCommand.C17_SetSystemModelAndOems(modelNumber, OEM, carts[1], carts[0]));
        }

        public UInt32 TotalPrints(J4000Status status) => status.TotalNumberPrints;

        /// <summary>
        /// Forwards the four raw bytes to C25 without validation.
        /// </summary>
        public J4000ByteCommand DoFeedMovement(byte direction, byte speedSelect, byte distance1, byte distance2)
        {
            return new J4000ByteCommand(LX910ByteCommand.C25_DoFeedMovements(direction, speedSelect, distance1, distance2));
        }
        public byte FeedSpeed(J4000Status status) => status.FeedSpeed;

        /// <summary>
        /// Returns true for every status; the status argument is not read.
        /// </summary>
        public bool IsCutterModel(J4000Status status)
        {
            //// Only LX910e-c devices can have cutters
            return true;
        }

        /// <summary>
        /// Any nonzero media status counts as fed; only 0 reports not fed.
        /// </summary>
        public bool IsMediaFed(J4000Status status) => status.MediaStatus != 0;

        /// <summary>
        /// Reads the maximum top-of-form search distance, which SetMaxSearchLengthCommand writes
        /// through SP30.
        /// </summary>
        public byte MaxLabelSearchLength(J4000Status status) => status.MaxTofSearchDistance;

        public byte PaperOutCalibration(J4000Status status) => status.PaperOutCalibration;

        public J4000ByteCommand PaperOutCalibrationCommand() => new J4000ByteCommand(LX910ByteCommand.C19_CalibratePaperOut());

        public byte PaperOutSensorValue(J4000Status status) => status.PaperOutSensorValue;

        public byte PresentCount(J4000Status status) => status.PresentCount;

        public StockPresentModes PresentMode(J4000Status status) => status.PresentMode;

        public byte PresentTimer(J4000Status status) => status.PresentDelay;

        public byte PrintSpeed(J4000Status status) => status.PrintSpeed;

        public byte ReverseSpeed(J4000Status status) => status.ReverseFeedSpeed;

        /// <summary>
        /// Always 0, whatever the status.
        /// </summary>
        public byte RollFeedSpeed(J4000Status status) => 0;

        /// <summary>
        /// The three speed setters write separate limits: SP21 for forward feed, SP22 for print and
        /// SP23 for reverse feed.
        /// </summary>
        public J4000ByteCommand SetFeedSpeedCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP21_FeedForwardSpeedLimit(value));

        public J4000ByteCommand SetMaxSearchLengthCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP30_MaximumLabelLengthForSearch(value));

        public J4000ByteCommand SetPresentModeCommand(StockPresentModes value) => new J4000ByteCommand(LX910ByteCommand.SP32_PresentMode((byte)value));

        public J4000ByteCommand SetPresentOnCountCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP26_NumberOfLabelsForPresentOnCount(value));

        public J4000ByteCommand SetPresentTimerCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP19_PresentTime(value));

        public J4000ByteCommand SetPrintSpeedCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP22_FeedPrintSpeedLimit(value));

        public J4000ByteCommand SetReverseSpeedCommand(byte value) => new J4000ByteCommand(LX910ByteCommand.SP23_FeedReverseSpeedLimit(value));

        // Not supported on printer and may be removed
        public J4000ByteCommand SetRollFeedSpeedCommand(byte value) => throw new InvalidOperationException("LX910 does not support setting of feed roll speed.");

        // From LX Toolkit
        public J4000ByteCommand ToggleCutterCommand() => new J4000ByteCommand(LX910ByteCommand.C2D_CutterTestFunction(0x00));

        /// <summary>
        /// Converts the whole character array, so any padding characters stay in the string; a null
        /// array yields an empty string.
        /// </summary>
        public string GetUsbSerialNumber(J4000Status status) => new string(status.UsbSerialNumber);

        /// <summary>
        /// Takes three raw bytes for C0C; no conversion to or from the string form returned above
        /// happens here.
        /// </summary>
        public J4000ByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3) => new J4000ByteCommand(LX910ByteCommand.C0C_SetUsbSerialNumber(value1, value2, value3));
    }
}
