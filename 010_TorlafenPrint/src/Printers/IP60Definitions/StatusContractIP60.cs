/*
 * Adapts the IP60 printer to a set of generic printer contracts by reading fields of an IP60Status
 * record and by building IP60ByteCommand values. Read members take a status and return one of its
 * fields, sometimes cast to a shared enum or compared with a constant; IsIdle tests for the 'I'
 * system state, AlignmentNeededSet tests for 1, and IsCutterModel returns true for every status.
 * Write members only build a command and never send it. Most call a numbered IP60ByteCommand
 * factory, while the maintenance, pen cap and strip size setters go through SystemPageBuilder with
 * a SystemPageFormat offset. The class holds no fields, so one instance can serve any number of
 * status records. The two System Mode setters are the exception to plain mapping: they need a
 * current status because they rebuild the whole mode byte from it.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.IP60;
using Torlafen.Print.Utilities;
using System;

namespace Torlafen.Print.Printers.IP60Definitions
{
    /// <summary>
    /// IP60 specific implementation of status definitions, parsing and commands.
    /// </summary>
    public class StatusContractIP60 : ICartridgeContract<IP60Status, IP60ByteCommand>,
                                      IContinuousFeedContract<IP60Status, IP60ByteCommand>,
                                      ICoreContract<IP60Status>,
                                      IDeviceInfoContract<IP60Status, IP60ByteCommand>,
                                      IFactoryDefaultsContract<IP60ByteCommand>,
                                      IErrorContract<IP60Status, ErrorFlags_IP60>,
                                      IDieCutAlignmentContract<IP60Status, IP60ByteCommand>,
                                      IEdgeScanContract<IP60Status, IP60ByteCommand>,
                                      IFlashPageContract<IP60ByteCommand>,
                                      IFrhhContract<IP60Status, IP60ByteCommand>,
                                      ILoopUnwinderFlagStatus<IP60Status, IP60ByteCommand>,
                                      IManagedContract<IP60Status>,
                                      IPaperChipStatus<IP60Status>,
                                      IProductionStatus<IP60Status, IP60ByteCommand>,
                                      ISTM32Contract<IP60Status>,
                                      IStockFeedStatus<IP60Status, IP60ByteCommand>,
                                      IUsbSerialContract<IP60Status, IP60ByteCommand>,
                                      IVirtualButtonContract<IP60ByteCommand>
    {
        /// <inheritdoc/>
        public ErrorFlags_IP60 CastErrors(Int32 errorFlags) => (ErrorFlags_IP60)errorFlags;

        #region IManagedContract

        /// <summary>
        /// IP60 does not have a dedicated power up button.
        /// </summary>
        public bool HasPowerupButton => false;

        /// <inheritdoc/>
        public SystemStatus ParseStatus(IP60Status status)
            => StatusUtility.ParseSystemStatus(status.SystemStatus);

        /// <inheritdoc/>
        public char SystemState(IP60Status status)
            => status.SystemStatus;

        #endregion IManagedContract

        #region IDieCutAlignmentContract

        /// <inheritdoc/>
        public UInt16 FactoryCutterDistance(IP60Status status)
            => status.FactoryCutterOffset;

        /// <inheritdoc/>
        public IP60ByteCommand FactoryCutterDistance(UInt16 value)
            => IP60ByteCommand.SP07_FactoryCutterDistance(value);

        /// <inheritdoc/>
        public IP60ByteCommand FactoryHorizontalDistance(UInt16 value)
            => IP60ByteCommand.SP03_FactoryHorizontalDistance(value);

        /// <inheritdoc/>
        public UInt16 FactoryHorizontalDistance(IP60Status status)
            => status.FactoryHorzOffset;

        /// <inheritdoc/>
        public UInt16 FactoryPresentDistance(IP60Status status)
            => status.FactoryPresentOffset;

        /// <inheritdoc/>
        public IP60ByteCommand FactoryPresentDistance(UInt16 value)
            => IP60ByteCommand.SP05_FactoryPresentDistance(value);

        /// <inheritdoc/>
        public UInt16 FactoryTopOfFormDistance(IP60Status status)
            => status.FactoryTOFOffset;

        /// <inheritdoc/>
        public IP60ByteCommand FactoryTopOfFormDistance(UInt16 value)
            => IP60ByteCommand.SP01_FactoryTopOfFormDistance(value);

        /// <inheritdoc/>
        public SByte UserCutterOffset(IP60Status status)
            => status.CutterOffset;

        /// <inheritdoc/>
        public IP60ByteCommand UserCutterOffset(SByte value)
            => IP60ByteCommand.SP16_UserCutterOffset(value);

        /// <inheritdoc/>
        public IP60ByteCommand UserHorizontalOffset(SByte value)
            => IP60ByteCommand.SP14_UserHorizontalOffset(value);

        /// <inheritdoc/>
        public SByte UserHorizontalOffset(IP60Status status)
            => status.HorzOffset;

        /// <inheritdoc/>
        public SByte UserPresentOffset(IP60Status status)
            => status.PresentOffset;

        /// <inheritdoc/>
        public IP60ByteCommand UserPresentOffset(SByte value)
            => IP60ByteCommand.SP15_UserPresentOffset(value);

        /// <inheritdoc/>
        public SByte UserTopOfFormOffset(IP60Status status)
            => status.TOFOffset;

        /// <inheritdoc/>
        public IP60ByteCommand UserTopOfFormOffset(SByte value)
            => IP60ByteCommand.SP13_UserTopOfFormOffset(value);

        #endregion IDieCutAlignmentContract

        #region IEdgeScanContract

        /// <inheritdoc/>
        public byte GetAASensorCalibration(IP60Status status)
            => status.AASensorCal;

        /// <inheritdoc/>
        public byte GetAASensorValue(IP60Status status)
            => status.AASensorValue;

        /// <inheritdoc/>
        public byte GetScanEnabled(IP60Status status)
            => status.HorizontalScanEnabled;

        /// <inheritdoc/>
        public byte GetScanSkipCount(IP60Status status)
            => status.EdgeScanLabels;

        /// <inheritdoc/>
        public IP60ByteCommand HorizontalScanEnabled(byte enabled)
            => IP60ByteCommand.SP34_HorizontalLabelEdgeScanEnable(enabled);

        /// <inheritdoc/>
        public IP60ByteCommand HorizontalScanSkipCount(byte count)
            => IP60ByteCommand.SP29_HorizontalEdgeScanSkipCount(count);

        #endregion IEdgeScanContract

        #region ICartridgeContract

        /// <inheritdoc/>
        public bool AlignmentNeededSet(IP60Status status)
            => status.AlignNeededCart == 1;

        /// <inheritdoc/>
        public AllowedCartridgeID AllowedCartridgeOemID(IP60Status status)
            => (AllowedCartridgeID)status.CartridgeOEMIDAllowed;

        /// <inheritdoc/>
        public LogicalCartridgeID CartridgeID(IP60Status status)
            => (LogicalCartridgeID)status.CartridgeType;

        /// <inheritdoc/>
        public CarrierStatus CartridgeStatus(IP60Status status)
            => status.CartridgeStatus;

        /// <inheritdoc/>
        public byte HalfSecondsBetweenMaintenanceSpits(IP60Status status)
            => status.PenIdleTime;

        /// <inheritdoc/>
        public AllowedCartridgeID InstalledCartridgeOemID(IP60Status status)
            => (AllowedCartridgeID)status.CartridgeOEMID;

        /// <inheritdoc/>
        public bool IsIdle(IP60Status status)
            => status.SystemStatus == 'I';

        /// <inheritdoc/>
        public byte PagesBetweenMaintenanceWipes(IP60Status status)
            => status.NumLabelsPerWipe;

        /// <inheritdoc/>
        public ushort PenCapTimeout(IP60Status status)
            => status.CapTimer;

        /// <inheritdoc/>
        public IP60ByteCommand SetMaintenanceSpitsFrequency(byte secondFrequency)
            => IP60ByteCommand.SystemPageBuilder().Build((byte)SystemPageFormat.PenIdleMaintenanceTimerOffset, secondFrequency);

        /// <inheritdoc/>
        public IP60ByteCommand SetMaintenanceWipesFrequency(byte pageFrequency)
            => IP60ByteCommand.SystemPageBuilder().Build((byte)SystemPageFormat.NumLabelsPerPenWipeOffset, pageFrequency);

        /// <inheritdoc/>
        public IP60ByteCommand SetPenCapTimeout(ushort secondTimeout)
            => IP60ByteCommand.SystemPageBuilder().Build((byte)SystemPageFormat.PenCapTimer, secondTimeout);

        /// <inheritdoc/>
        public IP60ByteCommand SetSuppressAlignment(IP60Status status, bool enabled)
        {
            // Reads the current SystemMode from the supplied status and changes only the
            // ShowAlignmentNeeded flag. Every other mode flag keeps the value it had when that
            // status was read. The flag value is passed inverted: a request to suppress (enabled
            // true) asks for ShowAlignmentNeeded to be false. This matches
            // SuppressAlignmentNeeded, which reports suppression when the flag is absent, so a
            // value written here reads back as the same boolean from the next status. Pass a
            // status fetched recently, because mode flags changed after it was read would be sent
            // back with their old values.
            SystemModeFlags flags = status.SystemMode.SetByteEnumFlag(SystemModeFlags.ShowAlignmentNeeded, !enabled);
            // SP27 takes the full mode byte rather than a single bit, so the cast sends every
            // System Mode flag at once. SetEnableLoopCreation uses this same command. When both
            // settings change, build the second command from a status read after the first one was
            // applied; otherwise the second command would restore the first flag's old value.
            return IP60ByteCommand.SP27_SystemModeControl((byte)flags);
        }

        /// <inheritdoc/>
        public bool SuppressAlignmentNeeded(IP60Status status)
            => !status.SystemMode.HasFlag(SystemModeFlags.ShowAlignmentNeeded);

        #endregion ICartridgeContract

        #region IContinuousFeedContract

        /// <inheritdoc/>
        public byte GetStripSize(IP60Status status) => status.CutterMargin;

        /// <inheritdoc/>
        public IP60ByteCommand SetStripSize(byte value) => IP60ByteCommand.SystemPageBuilder().Build((byte)SystemPageFormat.CutterMarginForOverBleed, value);

        /// <inheritdoc/>
        public bool EnableLoopCreation(IP60Status status) => status.SystemMode.HasFlag(SystemModeFlags.FeedPrintLength);

        /// <inheritdoc/>
        public IP60ByteCommand SetEnableLoopCreation(IP60Status status, bool enabled)
        {
            // Unlike the alignment setter, enabled is passed through unchanged: true asks for
            // FeedPrintLength to be present. EnableLoopCreation reads it back with HasFlag, so the
            // two members stay symmetric. As with SetSuppressAlignment, the other mode flags come
            // from the supplied status and are sent again unchanged, so that status must be
            // current.
            byte flags = (byte)status.SystemMode.SetByteEnumFlag(SystemModeFlags.FeedPrintLength, enabled);
            // Shares the SP27 System Mode command with SetSuppressAlignment, so both members write
            // the same single byte on the printer. Each command carries the whole byte as it was
            // computed from its own status argument.
            return IP60ByteCommand.SP27_SystemModeControl(flags);
        }

        #endregion IContinuousFeedContract

        #region IDeviceInfoContract

        /// <inheritdoc/>
        public byte[] ErrorBytes(IP60Status status)
            => status.ErrorFlag;

        /// <inheritdoc/>
        public byte ModelNumber(IP60Status status)
            => status.ModelNumber;

        /// <inheritdoc/>
        public byte OEM(IP60Status status)
            => status.OEMID;

        /// <inheritdoc/>
        public char ProductCode(IP60Status status)
            => status.RecordType;

        /// <inheritdoc/>
        public int RecordNumber(IP60Status status)
            => status.RecordNum;

        #endregion IDeviceInfoContract

        #region IFactoryDefaultsContract

        /// <inheritdoc/>
        public IP60ByteCommand ResetFactoryDefaultCommand()
            => IP60ByteCommand.C15_RestoreFactoryDefaultsFromFlash();

        /// <inheritdoc/>
        public IP60ByteCommand SetFactoryDefaultCommand()
            => IP60ByteCommand.C16_SetFactoryDefaultsToFlash();

        /// <inheritdoc/>
        public IP60ByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge)
        {
            // parse the ushort into two bytes to send.
            byte high8OEM = (byte)(oemCartridge >> 8);
            // The high byte is the top eight bits moved down; a ushort shifted right by 8 is at
            // most 0xFF, so the cast loses nothing. The mask keeps only the low eight bits. For
            // example, oemCartridge 0x1234 gives high8OEM 0x12 and low8OEM 0x34, and oemCartridge
            // 0x00FF gives 0x00 and 0xFF.
            byte low8OEM = (byte)(oemCartridge & 0xFF);
            // The two halves go to C17 in high-then-low order, after the model number and OEM
            // byte. Swapping them would send a different cartridge value: 0x1234 would arrive as
            // 0x3412.
            return IP60ByteCommand.C17_SetSystemModelAndOems(modelNumber, OEM, high8OEM, low8OEM);
        }

        #endregion IFactoryDefaultsContract

        #region IFrhhContract

        /// <inheritdoc/>
        public UInt32 TotalPrints(IP60Status status)
            => status.TotalPrints;

        /// <inheritdoc/>
        public SByte FrhhHorizontal(IP60Status status)
            => status.PrintAdvanceCorrection;

        /// <inheritdoc/>
        public SByte FrhhVertical(IP60Status status)
            => status.PrintLengthCorrection;

        /// <inheritdoc/>
        public IP60ByteCommand SetHorizontalFrhhCommand(SByte value)
            => IP60ByteCommand.SP36_PrintFeedRateAdjustment(value);

        /// <inheritdoc/>
        public IP60ByteCommand SetVerticalFrhhCommand(SByte value)
        {
            // The signed correction is handed to SP38 as is, with no range check or scaling here,
            // so every SByte from -128 to 127 reaches the factory. FrhhVertical reads the matching
            // value back from the status field PrintLengthCorrection, and the horizontal pair
            // works the same way through SP36 and PrintAdvanceCorrection.
            return IP60ByteCommand.SP38_PageLengthVerticalFeedAdjustmentForContinuousFeed(value);
        }

        #endregion IFrhhContract

        #region IStockFeedStatus

        /// <inheritdoc/>
        public char[] Hc11Checksum(IP60Status status) => status.ChecksumFW;

        /// <inheritdoc/>
        public char[] Hc11VersionNumberAndDate(IP60Status status) => status.VersionDate;

        /// <inheritdoc/>
        public byte PgaVersion(IP60Status status) => status.PGAVersion;

        /// <inheritdoc/>
        public byte MediaIdNumber(IP60Status status) => status.MediaPartNumber;

        /// <inheritdoc/>
        public UInt16 MediaLengthFull(IP60Status status) => status.StartingMediaLength;

        /// <inheritdoc/>
        public Byte[] MediaLengthRemaining(IP60Status status) => status.MediaLengthRemaining;

        /// <inheritdoc/>
        public byte AverageSpeed(IP60Status status) => status.TestCycleAVGSpeed;

        /// <inheritdoc/>
        public IP60ByteCommand CarrierMechanismTestCommand() => IP60ByteCommand.C29_CarrierMechanismTestFunction();

        /// <inheritdoc/>
        public IP60ByteCommand ClearChangeCountsCommand() => IP60ByteCommand.C14_ClearThePrintAndPenChangeCounts();

        /// <inheritdoc/>
        public IP60ByteCommand FeedMechanismTestCommand() => IP60ByteCommand.C30_FeedMechanismTestFunction();

        /// <inheritdoc/>
        public byte NominalPWM(IP60Status status) => status.TestCyclePWMNominal;

        /// <inheritdoc/>
        public byte VariationPWM(IP60Status status) => status.TestCyclePWMVariation;

        /// <inheritdoc/>
        public Byte[] Stm32FirmwareDate(IP60Status status) => status.Stm32FirmwareDate;

        /// <inheritdoc/>
        public Byte[] STM32Version(IP60Status status) => status.STM32FirmwareVersion;

        #endregion IStockFeedStatus

        #region IPaperChipStatus

        /// <inheritdoc/>
        public IP60ByteCommand DoFeedMovement(byte direction, byte speedSelect, byte distance1, byte distance2)
            => IP60ByteCommand.C25_DoFeedMovements(direction, speedSelect, distance1, distance2);

        /// <inheritdoc/>
        public byte FeedSpeed(IP60Status status) => status.FeedSpeed;

        /// <inheritdoc/>
        public bool IsCutterModel(IP60Status status) => true;

        /// <inheritdoc/>
        public bool IsMediaFed(IP60Status status) => (byte)status.PaperPresentFlag != 0;

        /// <inheritdoc/>
        public byte MaxLabelSearchLength(IP60Status status) => status.MaxTOFSearchDistance;

        /// <inheritdoc/>
        public byte PaperOutCalibration(IP60Status status) => status.PaperOutCal;

        /// <inheritdoc/>
        public IP60ByteCommand PaperOutCalibrationCommand() => IP60ByteCommand.C19_DoPaperOutCalibration();

        /// <inheritdoc/>
        public byte PaperOutSensorValue(IP60Status status) => status.PaperOutValue;

        /// <inheritdoc/>
        public byte PresentCount(IP60Status status) => status.PresentCount;

        /// <inheritdoc/>
        public StockPresentModes PresentMode(IP60Status status) => status.PresMode;

        /// <inheritdoc/>
        public byte PresentTimer(IP60Status status) => status.PresentDelay;

        /// <inheritdoc/>
        public byte PrintSpeed(IP60Status status) => status.PrintSpeed;

        /// <inheritdoc/>
        public byte ReverseSpeed(IP60Status status) => status.ReverseFeedSpeed;

        /// <inheritdoc/>
        public byte RollFeedSpeed(IP60Status status) => status.RollPullSpeed;

        /// <inheritdoc/>
        public IP60ByteCommand SetFeedSpeedCommand(byte value) => IP60ByteCommand.SP21_FeedForwardSpeedLimit(value);

        /// <inheritdoc/>
        public IP60ByteCommand SetMaxSearchLengthCommand(byte value) => IP60ByteCommand.SP30_MaximumLabelLengthForTofSearch(value);

        /// <inheritdoc/>
        public IP60ByteCommand SetPresentModeCommand(StockPresentModes value) => IP60ByteCommand.SP32_PresentMode((byte)value);

        /// <inheritdoc/>
        public IP60ByteCommand SetPresentOnCountCommand(byte value) => IP60ByteCommand.SP26_NumberOfLabelsForPresentOnCount(value);

        /// <inheritdoc/>
        public IP60ByteCommand SetPresentTimerCommand(byte value) => IP60ByteCommand.SP19_PresentTime(value);

        /// <inheritdoc/>
        public IP60ByteCommand SetPrintSpeedCommand(byte value) => IP60ByteCommand.SP22_FeedPrintSpeedLimit(value);

        /// <inheritdoc/>
        public IP60ByteCommand SetReverseSpeedCommand(byte value) => IP60ByteCommand.SP23_FeedReverseSpeedLimit(value);

        /// <inheritdoc/>
        public IP60ByteCommand SetRollFeedSpeedCommand(byte value) => IP60ByteCommand.SP48_RollPullSpeed(value);

        /// <inheritdoc/>
        public IP60ByteCommand ToggleCutterCommand() => IP60ByteCommand.C2D_CutterTestFunction(0);

        #endregion IPaperChipStatus

        #region IFlashPageContract

        /// <inheritdoc/>
        public IP60ByteCommand GetFlashPageData(byte page) => IP60ByteCommand.C12_RequestFlashPageData(page);

        /// <inheritdoc/>
        public IP60ByteCommand SendFlashPageData(byte page, ByteSequence data) => IP60ByteCommand.C11_StoreFlashPageData(page, data);

        #endregion IFlashPageContract

        #region IUsbSerialContract

        /// <inheritdoc/>
        public string GetUsbSerialNumber(IP60Status status) => new string(status.USBSerialNum);

        /// <inheritdoc/>
        public IP60ByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3)
            => IP60ByteCommand.C0C_SetUsbSerialNumber(value1, value2, value3);

        #endregion IUsbSerialContract

        #region IVirtualButtonContract

        /// <inheritdoc/>
        public IP60ByteCommand FeedButtonCommand() => IP60ByteCommand.C23_SetKeyPressed(0x04);

        /// <inheritdoc/>
        public IP60ByteCommand PauseButtonCommand() => IP60ByteCommand.C23_SetKeyPressed(0x02);

        /// <inheritdoc/>
        public IP60ByteCommand UnloadButtonCommand() => IP60ByteCommand.C23_SetKeyPressed(0x08);

        #endregion IVirtualButtonContract
    }
}
