/*
 * Maps LX3000 status records and settings onto the generic printer contracts it implements. Each
 * getter reads one field from the LX3000Status it is given, sometimes casting it to an enum or
 * testing it, and each setter only builds an LX3000ByteCommand for the caller to send. The class
 * has no fields, so calls share no state and can come in any order. The system mode setters are
 * the exception: they need the latest status, because they rebuild the whole mode byte from it.
 * Some answers are fixed for this model: no power-up button, always a cutter model, a roll feed
 * speed of default (zero), and SetRollFeedSpeedCommand throws InvalidOperationException.
 */
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX3000;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;
using System;

namespace Torlafen.Print
{
    ///<inheritdoc/>
    public class LX3000Contract :
        ICoreContract<LX3000Status>,
        ILabelFeedStatus<LX3000Status, LX3000ByteCommand>,
        IErrorContract<LX3000Status, ErrorFlags_LX3000>,
        IStockFeedStatus<LX3000Status, LX3000ByteCommand>,
        IFrhhContract<LX3000Status, LX3000ByteCommand>,
        IFactoryDefaultsContract<LX3000ByteCommand>,
        ISTM32Contract<LX3000Status>,
        INetworkContract<LX3000Status, LX3000ByteCommand>,
        IDieCutAlignmentContract<LX3000Status, LX3000ByteCommand>,
        IFeedBehaviorDefinitions<LX3000Status, LX3000ByteCommand>,
        IUsbSerialContract<LX3000Status, LX3000ByteCommand>,
        IDeviceInfoContract<LX3000Status, LX3000ByteCommand>,
        ICartridgeContract<LX3000Status, LX3000ByteCommand>,
        IEdgeScanContract<LX3000Status, LX3000ByteCommand>,
        IManagedContract<LX3000Status>,
        IFlashPageContract<LX3000ByteCommand>
    {
        ///<inheritdoc/>
        public ErrorFlags_LX3000 CastErrors(int errorFlags) => (ErrorFlags_LX3000)errorFlags;
        ///<inheritdoc/>
        public bool HasPowerupButton => false;
        ///<inheritdoc/>
        public SystemStatus ParseStatus(LX3000Status status) => StatusUtility.ParseSystemStatus(status.SystemStatus);
        ///<inheritdoc/>
        public char SystemState(LX3000Status status) => status.SystemStatus;

        /// <inheritdoc />
        public ushort FactoryCutterDistance(LX3000Status status) => status.FactoryCutterDistance;
        /// <inheritdoc />
        public LX3000ByteCommand FactoryCutterDistance(ushort value) => LX3000ByteCommand.SP07_CutterDistance(value);
        /// <inheritdoc />
        public LX3000ByteCommand FactoryHorizontalDistance(ushort value) => LX3000ByteCommand.SP03_HorizontalOffset(value);
        /// <inheritdoc />
        public ushort FactoryHorizontalDistance(LX3000Status status) => status.FactoryHorizontalDistance;
        /// <inheritdoc />
        public ushort FactoryPresentDistance(LX3000Status status) => status.FactoryPresentDistance;
        /// <inheritdoc />
        public LX3000ByteCommand FactoryPresentDistance(ushort value) => LX3000ByteCommand.SP05_PresentDistance(value);
        /// <inheritdoc />
        public ushort FactoryTopOfFormDistance(LX3000Status status) => status.FactoryTopOfFormDistance;
        /// <inheritdoc />
        public LX3000ByteCommand FactoryTopOfFormDistance(ushort value) => LX3000ByteCommand.SP01_TofDistance(value);
        /// <inheritdoc />
        public sbyte UserCutterOffset(LX3000Status status) => status.UserCutterOffset;
        /// <inheritdoc />
        public LX3000ByteCommand UserCutterOffset(sbyte value) => LX3000ByteCommand.SP16_UserCutterOffset(value);
        /// <inheritdoc />
        public LX3000ByteCommand UserHorizontalOffset(sbyte value) => LX3000ByteCommand.SP14_UserHorizontalOffset(value);
        /// <inheritdoc />
        public sbyte UserHorizontalOffset(LX3000Status status) => status.UserHorizontalOffset;
        /// <inheritdoc />
        public sbyte UserPresentOffset(LX3000Status status) => status.UserPresentOffset;
        /// <inheritdoc />
        public LX3000ByteCommand UserPresentOffset(sbyte value) => LX3000ByteCommand.SP15_UserPresentOffset(value);
        /// <inheritdoc />
        public sbyte UserTopOfFormOffset(LX3000Status status) => status.UserTopOfFormOffset;
        /// <inheritdoc />
        public LX3000ByteCommand UserTopOfFormOffset(sbyte value) => LX3000ByteCommand.SP13_UserTofOffset(value);
        /// <inheritdoc />
        public char[] Hc11Checksum(LX3000Status status) => status.FirmwareChecksum;
        /// <inheritdoc />
        public char[] Hc11VersionNumberAndDate(LX3000Status status) => status.VersionNumberAndDate;
        /// <inheritdoc />
        public byte PgaVersion(LX3000Status status) => status.PgaVersion;
        /// <inheritdoc />
        public byte[] Stm32FirmwareDate(LX3000Status status) => status.STM32FirmwareDate;
        /// <inheritdoc />
        public byte[] STM32Version(LX3000Status status) => status.STM32FirmwareVersion;
        /// <inheritdoc />
        public sbyte FrhhHorizontal(LX3000Status status) => status.PrintFeedSystemCorrection;
        ///<inheritdoc/>
        public sbyte FrhhVertical(LX3000Status status) => status.PrintLengthVerticalCorrection;
        /// <inheritdoc />
        public LX3000ByteCommand SetHorizontalFrhhCommand(sbyte value) => LX3000ByteCommand.SP36_PrintFeedRateAdjustment(value);
        /// <inheritdoc />
        public LX3000ByteCommand SetVerticalFrhhCommand(sbyte value) => LX3000ByteCommand.SP38_PageLengthVerticalFeedAdjustmentForContinuousFeed(value);
        /// <inheritdoc />
        public bool AlignmentNeededSet(LX3000Status status) => status.PenAlignmentNeeded == 1;
        /// <inheritdoc />
        public AllowedCartridgeID AllowedCartridgeOemID(LX3000Status status) => (AllowedCartridgeID)status.AllowedCartridgeOemID;
        /// <inheritdoc />
        public LogicalCartridgeID CartridgeID(LX3000Status status) => (LogicalCartridgeID)status.CartridgeType;
        /// <inheritdoc />
        public CarrierStatus CartridgeStatus(LX3000Status status) => (CarrierStatus)status.PenStatus;
        /// <inheritdoc />
        public byte HalfSecondsBetweenMaintenanceSpits(LX3000Status status) => status.PenIdleTime;
        /// <inheritdoc />
        public AllowedCartridgeID InstalledCartridgeOemID(LX3000Status status) => (AllowedCartridgeID)status.InstalledCartridgeOemID;
        /// <inheritdoc />
        public bool IsIdle(LX3000Status status) => status.SystemStatus == 'I';
        /// <inheritdoc />
        public byte PagesBetweenMaintenanceWipes(LX3000Status status) => status.NumberLabelsPerWipe;
        /// <inheritdoc />
        public ushort PenCapTimeout(LX3000Status status) => status.CapTimer;
        /// <inheritdoc />
        public LX3000ByteCommand SetMaintenanceSpitsFrequency(byte halfSecondFrequency) => LX3000ByteCommand.SP20_PenIdleMaintenanceTimer(halfSecondFrequency);
        /// <inheritdoc />
        public LX3000ByteCommand SetMaintenanceWipesFrequency(byte pageFrequency) => LX3000ByteCommand.SP31_NumberOfLabelsPerPenWipe(pageFrequency);
        /// <inheritdoc />
        public LX3000ByteCommand SetPenCapTimeout(ushort secondTimeout) => LX3000ByteCommand.SP17_PenCapTimer(secondTimeout);
        /// <inheritdoc />
        public LX3000ByteCommand SetSuppressAlignment(LX3000Status status, bool enabled)
        {
            // The flag gets the inverse of enabled because SuppressAlignmentNeeded reports
            // suppression when ReportAlignmentNeededFlag is clear, so turning suppression on asks
            // for the report flag to be cleared. The other mode bits come from the status passed
            // in, so that status should be the latest one, or older bits are written back to the
            // printer.
            var value = status.SystemMode.SetByteEnumFlag(SystemMode.ReportAlignmentNeededFlag, !enabled);
            // SP27 carries the whole system mode byte, not a single flag. SetOldStyleFeedEnabled
            // here and the DisableUnwinder and StopPrintOnInkLowEnabled properties in
            // LX3000Settings write the same byte, so each change has to start from current mode
            // bits.
            return LX3000ByteCommand.SP27_SystemModeControl((byte)value);
        }
        /// <inheritdoc />
        public bool SuppressAlignmentNeeded(LX3000Status status) => !status.SystemMode.HasFlag(SystemMode.ReportAlignmentNeededFlag);
        /// <inheritdoc />
        public byte[] ErrorBytes(LX3000Status status) => status.ErrorFlags;
        /// <inheritdoc />
        public byte ModelNumber(LX3000Status status) => status.ModelNumber;
        /// <inheritdoc />
        public byte OEM(LX3000Status status) => status.OemId;
        /// <inheritdoc />
        public char ProductCode(LX3000Status status) => status.RecordType;
        /// <inheritdoc />
        public int RecordNumber(LX3000Status status) => status.RecordNumber;
        /// <inheritdoc />
        public LX3000ByteCommand ResetFactoryDefaultCommand() => LX3000ByteCommand.C15_RestoreFactoryDefaults();
        /// <inheritdoc />
        public LX3000ByteCommand SetFactoryDefaultCommand() => LX3000ByteCommand.C16_SetFactoryDefaults();
        /// <inheritdoc />
        public LX3000ByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge)
        {
            // Splits the 16-bit cartridge value into a high byte and a low byte for the command.
            // For example, 0x1234 gives byte3 = 0x12 from the shift right by 8.
            var byte3 = (byte)(oemCartridge >> 8);
            // Masking with 255 keeps only the low 8 bits, so 0x1234 gives byte4 = 0x34.
            var byte4 = (byte)(oemCartridge & 255);
            // Arguments go in the order model, OEM, high byte, low byte, so the cartridge value is
            // sent high byte first.
            return LX3000ByteCommand.C17_SetSystemModelAndOems(modelNumber, OEM, byte3, byte4);
        }
        /// <inheritdoc />
        public uint TotalPrints(LX3000Status status) => status.TotalNumberPrints;
        /// <inheritdoc />
        public byte GetAASensorCalibration(LX3000Status status) => status.AutoAlignmentSensorCalibration;
        /// <inheritdoc />
        public byte GetAASensorValue(LX3000Status status) => status.AutoAlignmentSensorValue;
        /// <inheritdoc />
        public byte GetScanEnabled(LX3000Status status) => status.HorizontalScanEnable;
        /// <inheritdoc />
        public byte GetScanSkipCount(LX3000Status status) => status.HorizontalEdgeScanSkipCount;
        /// <inheritdoc />
        public LX3000ByteCommand HorizontalScanEnabled(byte enabled) => LX3000ByteCommand.SP34_HorizontalLabelEdgeScanEnable(enabled);
        /// <inheritdoc />
        public LX3000ByteCommand HorizontalScanSkipCount(byte count) => LX3000ByteCommand.SP29_HorizontalEdgeScanSkipCount(count);
        /// <inheritdoc />
        public bool GetEnableOldStyleFeed(LX3000Status status)
        {
            // Old-style feed counts as enabled when DisableNewTopOfFormMode is set. Unlike the
            // alignment flag, the flag and the reported value are not inverted here.
            return status.SystemMode.HasFlag(SystemMode.DisableNewTopOfFormMode);
        }
        /// <inheritdoc />
        public LX3000ByteCommand SetOldStyleFeedEnabled(LX3000Status status, bool enabled)
        {
            // Uses the same read-modify-write of the system mode byte as SetSuppressAlignment, but
            // enabled maps straight to DisableNewTopOfFormMode. The cast to byte is needed because
            // SP27 takes the raw mode byte.
            var value = (byte)status.SystemMode.SetByteEnumFlag(SystemMode.DisableNewTopOfFormMode, enabled);
            // Sending this with a stale status could undo other mode changes, since every bit of
            // the byte is sent.
            return LX3000ByteCommand.SP27_SystemModeControl(value);
        }
        /// <inheritdoc />
        public LX3000ByteCommand SetTopOfFormCommand(TopOfFormSensorModes mode) => LX3000ByteCommand.SP33_TofMode((byte)mode);
        /// <inheritdoc />
        public byte TOFSensorCalibration(LX3000Status status) => status.TOFSensorCalibration;
        /// <inheritdoc />
        public TopOfFormSensorModes TOFSensorMode(LX3000Status status) => status.TopOfFormSensorMode;
        /// <inheritdoc />
        public byte TopOfFormSensorHigh(LX3000Status status) => status.TopOfFormSensorHigh;
        /// <inheritdoc />
        public byte TopOfFormSensorLow(LX3000Status status) => status.TopOfFormSensorLow;
        /// <inheritdoc />
        public byte MacOctet4(LX3000Status status) => status.MacOctet4;
        /// <inheritdoc />
        public byte MacOctet5(LX3000Status status) => status.MacOctet5;
        /// <inheritdoc />
        public byte MacOctet6(LX3000Status status) => status.MacOctet6;
        /// <inheritdoc />
        public LX3000ByteCommand SetMacAddressCommand(byte octet4, byte octet5, byte octet6)
        {
            // Only octets 4 to 6 are supplied, matching the MacOctet4 to MacOctet6 getters. The
            // first three octets are not part of this call.
            return LX3000ByteCommand.NewST07_StoreNewMacAddress(octet4, octet5, octet6);
        }
        /// <inheritdoc />
        public string GetUsbSerialNumber(LX3000Status status) => new(status.UsbSerialNumber);
        /// <inheritdoc />
        public LX3000ByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3)
        {
            // The three bytes are passed through unchanged. Reading the serial back goes through
            // GetUsbSerialNumber, which builds a string from the status's character array.
            return LX3000ByteCommand.C0C_SetUsbSerialNumber(value1, value2, value3);
        }
        /// <inheritdoc />
        public LX3000ByteCommand GetFlashPageData(byte page)
        {
            // Builds only the request for one flash page. Nothing is sent here, and no data is
            // returned by this method.
            return LX3000ByteCommand.C12_RequestFlashPageData(page);
        }
        /// <inheritdoc />
        public LX3000ByteCommand SendFlashPageData(byte page, ByteSequence data)
        {
            // The page index and data are handed to C11 as they are. This method checks neither
            // the size of the data nor the page range.
            return LX3000ByteCommand.C11_StoreFlashPageData(page, data);
        }

        /// <inheritdoc />
        public LX3000ByteCommand DoFeedMovement(byte direction, byte speedSelect, byte distance1, byte distance2)
        {
            // The distance arrives as two separate bytes and is forwarded without being combined
            // or reordered. Unlike SystemModelOemCommand, the caller must split the value before
            // calling.
            return LX3000ByteCommand.C25_DoFeedMovements(direction, speedSelect, distance1, distance2);
        }
        /// <inheritdoc />
        public byte FeedSpeed(LX3000Status status) => status.FeedSpeed;
        /// <inheritdoc />
        public bool IsCutterModel(LX3000Status status) => true;
        /// <inheritdoc />
        public bool IsMediaFed(LX3000Status status) => status.MediaStatus != 0;
        /// <inheritdoc />
        public byte MaxLabelSearchLength(LX3000Status status) => status.MaxTofSearchDistance;
        /// <inheritdoc />
        public byte PaperOutCalibration(LX3000Status status) => status.PaperOutCalibration;
        /// <inheritdoc />
        public LX3000ByteCommand PaperOutCalibrationCommand() => LX3000ByteCommand.C19_CalibratePaperOut();
        /// <inheritdoc />
        public byte PaperOutSensorValue(LX3000Status status) => status.PaperOutSensorValue;
        /// <inheritdoc />
        public byte PresentCount(LX3000Status status) => status.PresentCount;
        /// <inheritdoc />
        public StockPresentModes PresentMode(LX3000Status status) => status.PresentMode;
        /// <inheritdoc />
        public byte PresentTimer(LX3000Status status) => status.PresentDelay;
        /// <inheritdoc />
        public byte PrintSpeed(LX3000Status status) => status.PrintSpeed;
        /// <inheritdoc />
        public byte ReverseSpeed(LX3000Status status) => status.ReverseFeedSpeed;
        /// <inheritdoc />
        public byte RollFeedSpeed(LX3000Status status) => default;
        /// <inheritdoc />
        public LX3000ByteCommand SetFeedSpeedCommand(byte value) => LX3000ByteCommand.SP21_FeedForwardSpeedLimit(value);
        /// <inheritdoc />
        public LX3000ByteCommand SetMaxSearchLengthCommand(byte value) => LX3000ByteCommand.SP30_MaximumLabelLengthForTofSearch(value);
        /// <inheritdoc />
        public LX3000ByteCommand SetPresentModeCommand(StockPresentModes value) => LX3000ByteCommand.SP32_PresentMode((byte)value);
        /// <inheritdoc />
        public LX3000ByteCommand SetPresentOnCountCommand(byte value) => LX3000ByteCommand.SP26_NumberOfLabelsForPresentOnCount(value);
        /// <inheritdoc />
        public LX3000ByteCommand SetPresentTimerCommand(byte value) => LX3000ByteCommand.SP19_PresentTime(value);
        /// <inheritdoc />
        public LX3000ByteCommand SetPrintSpeedCommand(byte value) => LX3000ByteCommand.SP22_FeedPrintSpeedLimit(value);
        /// <inheritdoc />
        public LX3000ByteCommand SetReverseSpeedCommand(byte value) => LX3000ByteCommand.SP23_FeedReverseSpeedLimit(value);
        /// <inheritdoc />
        public LX3000ByteCommand SetRollFeedSpeedCommand(byte value) => throw new InvalidOperationException("LX3000 does not support Roll Feed Speed");
        /// <inheritdoc />
        public LX3000ByteCommand ToggleCutterCommand() => LX3000ByteCommand.C2D_CutterTestFunction(0);
    }
}
