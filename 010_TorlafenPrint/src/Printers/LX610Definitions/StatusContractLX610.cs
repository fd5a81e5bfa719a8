/*
 * Maps a decoded LX610 status snapshot and the LX610 command builders onto the shared printer
 * contracts, so generic printer code can read settings and request changes without knowing this
 * model's record layout. Getters take an LX610Status and return one of its fields, sometimes cast
 * or compared. Setters take a value and return an LX610ByteCommand, which the caller still has to
 * send. The system-mode setters copy status.SystemMode, change one flag and return an SP27 command
 * carrying the whole byte, so they depend on a current snapshot. Features this model lacks report
 * fixed values or throw.
 */
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX610;
using Torlafen.Print.Utilities;
using System;

namespace Torlafen.Print.Printers.LX610Definitions
{
	/// <summary>
	/// Declares no fields, so every answer depends only on the arguments and one instance can serve
	/// any number of snapshots. Most members come in same-named pairs: the overload taking
	/// LX610Status reads the current setting, and the overload taking a value builds the command
	/// that would change it.
	/// </summary>
	public class StatusContractLX610 :
		ICartridgeContract<LX610Status, LX610ByteCommand>,
		ICoreContract<LX610Status>,
		IDeviceInfoContract<LX610Status, LX610ByteCommand>,
		IDieCutAlignmentContract<LX610Status, LX610ByteCommand>,
		IErrorContract<LX610Status, ErrorFlagsLX610>,
		IEdgeScanContract<LX610Status, LX610ByteCommand>,
		IFactoryDefaultsContract<LX610ByteCommand>,
		IFlashPageContract<LX610ByteCommand>,
		IFrhhContract<LX610Status, LX610ByteCommand>,
		ILabelFeedStatus<LX610Status, LX610ByteCommand>,
		ILoopUnwinderFlagStatus<LX610Status, LX610ByteCommand>,
		IPaperChipStatus<LX610Status>,
		IProductionStatus<LX610Status, LX610ByteCommand>,
		ISTM32Contract<LX610Status>,
		IStockFeedStatus<LX610Status, LX610ByteCommand>,
		ITrackCutCount<LX610Status, LX610ByteCommand>,
		IUsbSerialContract<LX610Status, LX610ByteCommand>,
		IManagedContract<LX610Status>,
		IXyCutterContract<LX610Status, LX610ByteCommand>
	{
		/// <summary>
		/// Reinterprets the raw integer as ErrorFlagsLX610 without checking it against the named
		/// flags, so the result is only as meaningful as the bits the caller passes in.
		/// </summary>
		public ErrorFlagsLX610 CastErrors(int errorFlags)
		{
			// Provide the correct casting logic for LX610 error flags.
			return (ErrorFlagsLX610)errorFlags;
		}

		// LX610 otherwise doesn't support this contract.
		public bool HasPowerupButton => false;

		/// <summary>
		/// Only the SystemStatus character is passed on, and StatusUtility does the mapping to
		/// SystemStatus, so this class adds no model-specific rule here.
		/// </summary>
		public SystemStatus ParseStatus(LX610Status status) => StatusUtility.ParseSystemStatus(status.SystemStatus);
		/// <summary>
		/// Returns the same character unmapped, for callers that compare it directly, as IsIdle
		/// does with 'I'.
		/// </summary>
		public char SystemState(LX610Status status) => status.SystemStatus;

		// ICartridgeContract
		public ushort CutsSinceLastReset(LX610Status status) => status.PizzaWheelCutsSinceReset;
		/// <summary>
		/// This command clears the pizza-wheel cut counter named for cleaning, which
		/// CutsSinceLastReset reads. TotalNumberOfCuts reads a separate lifetime field that this
		/// command's name does not refer to.
		/// </summary>
		public LX610ByteCommand GetResetCutCounterCommand() => LX610ByteCommand.C14_ClearThePizzaWheelCutterCleanCounter();
		public uint TotalNumberOfCuts(LX610Status status) => status.TotalPizzaWheelCuts;

		// IDieCutAlignmentContract
		public ushort FactoryCutterDistance(LX610Status status) => status.FactoryDieCutCutterDistance;
		/// <summary>
		/// Die-cut alignment writes through the Mode2 SP commands, while the XY cutter section
		/// below uses the Mode1 ones. Swapping them would send a die-cut value to the XY setting or
		/// the reverse.
		/// </summary>
		public LX610ByteCommand FactoryCutterDistance(ushort value) => LX610ByteCommand.SP05_Mode2CutterDistance(value);
		public LX610ByteCommand FactoryHorizontalDistance(ushort value) => LX610ByteCommand.SP61_Mode2MediaHorizontalPosition(value);
		public ushort FactoryHorizontalDistance(LX610Status status) => status.FactoryDieCutHorizontalDistance;
		/// <summary>
		/// Present distance and offset are absent on this model. The getters report 0, which cannot
		/// be told apart from a real zero, and the matching setters throw InvalidOperationException
		/// instead of building a command.
		/// </summary>
		public ushort FactoryPresentDistance(LX610Status status) => 0; // Does not support.
		public LX610ByteCommand FactoryPresentDistance(ushort value) => throw new InvalidOperationException("LX610 does not support present distance");
		public ushort FactoryTopOfFormDistance(LX610Status status) => status.FactoryTopOfFormDistance;
		public LX610ByteCommand FactoryTopOfFormDistance(ushort value) => LX610ByteCommand.SP01_Mode2TofDistance(value);
		public byte LabelGapAdder(LX610Status status) => status.ExtraLabelGapAdder;
		public LX610ByteCommand LabelGapAdder(byte value) => LX610ByteCommand.SP54_LabelGapAdder(value);
		/// <summary>
		/// Factory values are unsigned distances, while user values are signed sbyte offsets, so a
		/// user adjustment can move either way, for example -5 or +5, within -128 to 127.
		/// </summary>
		public sbyte UserCutterOffset(LX610Status status) => status.UserDieCutCutterOffset;
		public LX610ByteCommand UserCutterOffset(sbyte value) => LX610ByteCommand.SP15_Mode2UserCutterOffset(value);
		public LX610ByteCommand UserHorizontalOffset(sbyte value) => LX610ByteCommand.SP60_Mode2UserMediaHorizontalOffset(value);
		public sbyte UserHorizontalOffset(LX610Status status) => status.UserDieCutHorizontalOffset;
		public sbyte UserPresentOffset(LX610Status status) => 0; // Does not support.
		public LX610ByteCommand UserPresentOffset(sbyte value) => throw new InvalidOperationException("LX610 does not support present offset"); // Does not support.
		public sbyte UserTopOfFormOffset(LX610Status status) => status.UserTopOfFormOffset;
		public LX610ByteCommand UserTopOfFormOffset(sbyte value) => LX610ByteCommand.SP13_Mode2UserTofOffset(value);

		// IEdgeScanContract
		public byte GetAASensorCalibration(LX610Status status) => status.AASensorCalibration;
		public byte GetAASensorValue(LX610Status status) => status.AASensorValue;
		public byte GetScanEnabled(LX610Status status) => status.HorizontalScanEnabled;
		public byte GetScanSkipCount(LX610Status status) => status.EdgeScanLabels;
		public LX610ByteCommand HorizontalScanEnabled(byte enabled) => LX610ByteCommand.SP34_HorizontalLabelEdgeScanEnable(enabled);
		public LX610ByteCommand HorizontalScanSkipCount(byte count) => LX610ByteCommand.SP29_HorizontalEdgeScanSkipCount(count);

		// IProductionStatus
		public bool AlignmentNeededSet(LX610Status status) => status.AlignNeededCartridge == 1;
		/// <summary>
		/// These casts copy the raw status byte into the enum without validation, so a cartridge or
		/// OEM code with no named member passes through as an unnamed enum value.
		/// </summary>
		public AllowedCartridgeID AllowedCartridgeOemID(LX610Status status) => (AllowedCartridgeID)status.CartridgeOEMIDAllowed;
		public LogicalCartridgeID CartridgeID(LX610Status status) => (LogicalCartridgeID)status.CartridgeType;
		public CarrierStatus CartridgeStatus(LX610Status status) => status.PenStatus;
		public byte HalfSecondsBetweenMaintenanceSpits(LX610Status status) => status.PenIdleTime;
		public AllowedCartridgeID InstalledCartridgeOemID(LX610Status status) => (AllowedCartridgeID)status.CartridgeOEMID;
		/// <summary>
		/// Idle means the status character is exactly 'I'. Any other character, including a
		/// lowercase 'i', returns false.
		/// </summary>
		public bool IsIdle(LX610Status status) => status.SystemStatus == 'I';
		public byte PagesBetweenMaintenanceWipes(LX610Status status) => status.NumLabelsPerWipe;
		public ushort PenCapTimeout(LX610Status status) => status.CapTimer;
		public LX610ByteCommand SetMaintenanceSpitsFrequency(byte secondFrequency) => LX610ByteCommand.SP20_PenIdleMaintenanceTimer(secondFrequency);
		public LX610ByteCommand SetMaintenanceWipesFrequency(byte pageFrequency) => LX610ByteCommand.SP31_NumberOfLabelsPerPenWipe(pageFrequency);
		public LX610ByteCommand SetPenCapTimeout(ushort secondTimeout) => LX610ByteCommand.SP17_PenCapTimer(secondTimeout);

		/// <summary>
		/// Read-modify-write of the system mode byte: the snapshot's other flags are kept, only
		/// SuppressAlignmentNeededFlag changes, and the whole byte goes into an SP27 command. A
		/// stale snapshot would also carry stale values for every other flag.
		/// </summary>
		public LX610ByteCommand SetSuppressAlignment(LX610Status status, bool enabled)
		{
			// FlagUtilities sets or clears the one flag according to enabled. For example, with
			// enabled false, a mode whose only set flag is this one becomes 0.
			var newFlags = FlagUtilities.SetByteEnumFlag(status.SystemMode, SystemModeFlagsLX610.SuppressAlignmentNeededFlag, enabled);
			return LX610ByteCommand.SP27_SystemModeControl((byte)newFlags);
		}

		/// <summary>
		/// Reports the flag as it stood in the passed snapshot, not as set by any SP27 command
		/// built since.
		/// </summary>
		public bool SuppressAlignmentNeeded(LX610Status status) => status.SystemMode.HasFlag(SystemModeFlagsLX610.SuppressAlignmentNeededFlag);

		// IFrhhContract
		public sbyte FrhhHorizontal(LX610Status status) => status.PrintAdvanceCorrection;
		public sbyte FrhhVertical(LX610Status status) => status.PrintLengthCorrection;
		public LX610ByteCommand SetHorizontalFrhhCommand(sbyte value) => LX610ByteCommand.SP36_PrintFeedRateAdjustment(value);
		public LX610ByteCommand SetVerticalFrhhCommand(sbyte value) => LX610ByteCommand.SP38_PageLengthVerticalFeedAdjustmentForContinuousFeed(value);

		/// <summary>
		/// These version readers return the status fields unconverted. The HC11 values are
		/// characters and the STM32 date is raw bytes, so callers have to format them differently.
		/// </summary>
		public char[] Hc11Checksum(LX610Status status) => status.ChecksumFW;
		public char[] Hc11VersionNumberAndDate(LX610Status status) => status.VersionDate;
		public byte PgaVersion(LX610Status status) => status.PGAVersion;
		public byte[] Stm32FirmwareDate(LX610Status status) => status.Stm32FirmwareDate;

		// IErrorContract
		public byte[] ErrorBytes(LX610Status status) => status.ErrorFlag;

		// IDeviceInfoContract
		public byte ModelNumber(LX610Status status) => status.ModelNumber;
		public byte OEM(LX610Status status) => status.OEMID;
		public char ProductCode(LX610Status status) => status.RecordType;
		public int RecordNumber(LX610Status status) => status.RecordNumber;

		// IFactoryDefaultsContract
		public LX610ByteCommand ResetFactoryDefaultCommand() => LX610ByteCommand.C15_RestoreFactoryDefaultsFromFlash();
		public LX610ByteCommand SetFactoryDefaultCommand() => LX610ByteCommand.C16_SetFactoryDefaultsToFlash();
		/// <summary>
		/// Splits the 16-bit OEM cartridge id into two bytes and passes them high byte first. For
		/// example, 0x1234 gives cart1 0x12 and cart2 0x34.
		/// </summary>
		public LX610ByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge)
		{
			// Shifting right by 8 leaves only the upper byte, so the cast to byte loses nothing.
			var cart1 = (byte)(oemCartridge >> 8);
			// Masking with 0xFF keeps only the lower byte, so 0x00FF yields cart1 0 and cart2
			// 0xFF.
			var cart2 = (byte)(oemCartridge & 0xFF);
			return LX610ByteCommand.C17_SetSystemModelAndOEMS(modelNumber, OEM, cart1, cart2);
		}

		// ISTM32Contract
		public byte[] STM32Version(LX610Status status) => status.STM32FirmwareVersion;

		// ITrackCutCount
		public uint TotalPrints(LX610Status status) => status.TotalPrints;

		/// <summary>
		/// The enum is cast to byte and sent as the SP33 argument, so the command carries the
		/// mode's numeric value rather than its name.
		/// </summary>
		public LX610ByteCommand SetTopOfFormCommand(TopOfFormSensorModes mode) => LX610ByteCommand.SP33_TofMode((byte)mode);
		public byte TOFSensorCalibration(LX610Status status) => status.TOFSensorCal;
		public TopOfFormSensorModes TOFSensorMode(LX610Status status) => status.TOFSensorMode;
		public byte TopOfFormSensorHigh(LX610Status status) => status.TofSensorHigh;
		public byte TopOfFormSensorLow(LX610Status status) => status.TofSensorLow;

		// IFlashPageContract
		public LX610ByteCommand GetFlashPageData(byte page) => LX610ByteCommand.C12_RequestFLASHPageData(page);
		/// <summary>
		/// The data sequence is handed on unchanged with its page number. This method does no
		/// chunking or size check.
		/// </summary>
		public LX610ByteCommand SendFlashPageData(byte page, ByteSequence data) => LX610ByteCommand.C11_StoreFlashPageData(page, data);

		// ILoopUnwinderFlagStatus
		public bool EnableLoopCreation(LX610Status status) => status.SystemMode.HasFlag(SystemModeFlagsLX610.FeedPrintLength);
		/// <summary>
		/// The same read-modify-write as SetSuppressAlignment, applied to the FeedPrintLength flag.
		/// Both the getter above and this setter treat that flag as the loop-creation switch.
		/// </summary>
		public LX610ByteCommand SetEnableLoopCreation(LX610Status status, bool enabled)
		{
			// If this and another system-mode command are built from one snapshot, each resulting
			// byte lacks the other's change. Fetch a fresh status between them.
			var newFlags = FlagUtilities.SetByteEnumFlag(status.SystemMode, SystemModeFlagsLX610.FeedPrintLength, enabled);
			return LX610ByteCommand.SP27_SystemModeControl((byte)newFlags);
		}

		// ILabelFeedStatus
		public byte MediaIdNumber(LX610Status status) => status.MediaPartNumber;
		/// <summary>
		/// The full length arrives decoded as a ushort, but the remaining length is returned as raw
		/// bytes for the caller to decode.
		/// </summary>
		public ushort MediaLengthFull(LX610Status status) => status.StartingMediaLength;
		public byte[] MediaLengthRemaining(LX610Status status) => status.MediaLengthRemaining;

		// IStockFeedStatus
		public byte AverageSpeed(LX610Status status) => status.TestSpeedAverage;
		public LX610ByteCommand CarrierMechanismTestCommand() => LX610ByteCommand.C29_CarrierMechanismTestFunction();
		public LX610ByteCommand ClearChangeCountsCommand() => LX610ByteCommand.C14_ClearThePrintAndPenChangeCounts();
		public LX610ByteCommand FeedMechanismTestCommand() => LX610ByteCommand.C30_FeedMechanismTestFunction();
		public byte NominalPWM(LX610Status status) => status.TestPwmNominal;
		public byte VariationPWM(LX610Status status) => status.TestPwmChange;
		public LX610ByteCommand DoFeedMovement(byte direction, byte speedSelect, byte distance1, byte distance2)
		{
			return LX610ByteCommand.C25_DoFeedMovements(direction, speedSelect, distance1, distance2);
		}
		public byte FeedSpeed(LX610Status status) => status.FeedSpeed;
		/// <summary>
		/// Reports true for every status, because this model is always handled as having a cutter.
		/// </summary>
		public bool IsCutterModel(LX610Status status) => true;
		/// <summary>
		/// Any nonzero MediaStatus value counts as fed; only 0 means not fed.
		/// </summary>
		public bool IsMediaFed(LX610Status status) => (byte)status.MediaStatus != 0;
		public byte MaxLabelSearchLength(LX610Status status) => status.MaxTOFSearchDistance;
		public byte PaperOutCalibration(LX610Status status) => status.PaperOutCal;
		public LX610ByteCommand PaperOutCalibrationCommand() => LX610ByteCommand.C19_DoPaperOutCalibration();
		public byte PaperOutSensorValue(LX610Status status) => status.PaperOutSensorValue;
		public byte PresentCount(LX610Status status) => status.PresentCount;
		public StockPresentModes PresentMode(LX610Status status) => status.PresentMode;
		public byte PresentTimer(LX610Status status) => status.PresentDelay;
		public byte PrintSpeed(LX610Status status) => status.PrintSpeed;
		public byte ReverseSpeed(LX610Status status) => status.ReverseFeedSpeed;
		public byte RollFeedSpeed(LX610Status status) => status.FeedRollSpeed;
		public LX610ByteCommand SetFeedSpeedCommand(byte value) => LX610ByteCommand.SP21_FeedForwardSpeedLimit(value);
		public LX610ByteCommand SetMaxSearchLengthCommand(byte value) => LX610ByteCommand.SP30_MaximumLabelLengthForTofSearch(value);
		public LX610ByteCommand SetPresentModeCommand(StockPresentModes value) => LX610ByteCommand.SP32_PresentMode((byte)value);
		public LX610ByteCommand SetPresentOnCountCommand(byte value) => LX610ByteCommand.SP26_NumberOfLabelsForPresentOnCount(value);
		public LX610ByteCommand SetPresentTimerCommand(byte value) => LX610ByteCommand.SP19_PresentTime(value);
		public LX610ByteCommand SetPrintSpeedCommand(byte value) => LX610ByteCommand.SP22_FeedPrintSpeedLimit(value);
		public LX610ByteCommand SetReverseSpeedCommand(byte value) => LX610ByteCommand.SP23_FeedReverseSpeedLimit(value);
		public LX610ByteCommand SetRollFeedSpeedCommand(byte value) => LX610ByteCommand.SP56_FeedRollPullingSpeed(value);
		/// <summary>
		/// The cutter test command is always built with the fixed argument 0, so callers cannot
		/// choose another value here.
		/// </summary>
		public LX610ByteCommand ToggleCutterCommand() => LX610ByteCommand.C2D_CutterTestFunction(0);

		// IUsbSerialContract
		public string GetUsbSerialNumber(LX610Status status) => new string(status.USBSerialNum);
		/// <summary>
		/// GetUsbSerialNumber above turns every character of the status array into the string,
		/// including any padding characters. This setter instead takes three raw bytes and passes
		/// them to C0C unchanged.
		/// </summary>
		public LX610ByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3) =>
			LX610ByteCommand.C0C_SetUSBSerialForEnumeration(value1, value2, value3);

		// IXyCutterContract
		public bool HasSideCutSetting => true;
		/// <summary>
		/// Here the value comes first and the snapshot second, the reverse of SetSuppressAlignment.
		/// Otherwise it is the same read-modify-write on AbortCutOnCoverOpen, returned as an SP27
		/// command.
		/// </summary>
		public LX610ByteCommand AbortCutOnCoverOpen(bool value, LX610Status status)
		{
			var result = FlagUtilities.SetByteEnumFlag(status.SystemMode, SystemModeFlagsLX610.AbortCutOnCoverOpen, value);
			return LX610ByteCommand.SP27_SystemModeControl((byte)result);
		}
		public bool AbortCutOnCoverOpen(LX610Status status) => status.SystemMode.HasFlag(SystemModeFlagsLX610.AbortCutOnCoverOpen);
		/// <summary>
		/// Cutting pressure pairs an unsigned factory level with signed directional and user
		/// offsets. Each is written by its own SP command, so changing one leaves the others
		/// untouched.
		/// </summary>
		public LX610ByteCommand CuttingPressure(byte value) => LX610ByteCommand.SP47_KnifePressureLevel(value);
		public byte CuttingPressure(LX610Status status) => status.KnifeCuttingPressure;
		public LX610ByteCommand FactoryXyCutterAdjustmentFactor(sbyte value) => LX610ByteCommand.SP55_ProductionXyCutterLengthAdjustmentFactor(value);
		public sbyte FactoryXyCutterAdjustmentFactor(LX610Status status) => status.XYAdjustment;
		public LX610ByteCommand FactoryXyCutterOffset(ushort value) => LX610ByteCommand.SP07_Mode1CutterDistance(value);
		public ushort FactoryXyCutterOffset(LX610Status status) => status.MODE1_FactoryCutterDistance;
		public LX610ByteCommand FactoryXyHorizontalOffset(ushort value) => LX610ByteCommand.SP03_Mode1HorizontalOffset(value);
		public ushort FactoryXyHorizontalOffset(LX610Status status) => status.MODE1_FactoryHorzDistance;
		public LX610ByteCommand ForwardPressureOffset(sbyte value) => LX610ByteCommand.SP50_KnifeForwardPressureCompensation(value);
		public sbyte ForwardPressureOffset(LX610Status status) => status.KnifeforwardPressureOffset;
		public LX610ByteCommand HpglHorizontalOffset(sbyte value) => LX610ByteCommand.SP52_HpglHorizontalOffset(value);
		public sbyte HpglHorizontalOffset(LX610Status status) => status.PlotToPrintHorizontalOffset;
		public LX610ByteCommand HpglVerticalOffset(sbyte value) => LX610ByteCommand.SP53_HpglVerticalOffset(value);
		public sbyte HpglVerticalOffset(LX610Status status) => status.PlotToPrintVerticalOffset;
		/// <summary>
		/// Takes no caller input; the calibration command always carries the fixed arguments 170, 0
		/// and 0.
		/// </summary>
		public LX610ByteCommand KnifeDownCalibrationCommand() => LX610ByteCommand.C2E_KnifeDOWNTestAndCalibration(170, 0, 0);
		public LX610ByteCommand LeftToRightPressureOffset(sbyte value) => LX610ByteCommand.SP49_KnifeLeftToRightPressureCompensation(value);
		public sbyte LeftToRightPressureOffset(LX610Status status) => status.KnifeLeftToRightPressureOffset;
		public LX610ByteCommand ReversePressureOffset(sbyte value) => LX610ByteCommand.SP51_KnifeReversePressureCompensation(value);
		public sbyte ReversePressureOffset(LX610Status status) => status.KnifeReversePressureOffset;
		public LX610ByteCommand RightToLeftPressureOffset(sbyte value) => LX610ByteCommand.SP48_KnifeRightToLeftPressureCompensation(value);
		public sbyte RightToLeftPressureOffset(LX610Status status) => status.KnifeRightToLeftPressureOffset;

		/// <summary>
		/// The same read-modify-write pattern, applied to SideCutEnabled. HasSideCutSetting is
		/// true, so contract users may offer this switch.
		/// </summary>
		public LX610ByteCommand SideCutEnabled(bool value, LX610Status status)
		{
			var result = FlagUtilities.SetByteEnumFlag(status.SystemMode, SystemModeFlagsLX610.SideCutEnabled, value);
			return LX610ByteCommand.SP27_SystemModeControl((byte)result);
		}
		/// <summary>
		/// Reads the side-cut flag from the passed snapshot only, not from any command built since.
		/// </summary>
		public bool SideCutEnabled(LX610Status status) => status.SystemMode.HasFlag(SystemModeFlagsLX610.SideCutEnabled);
		public LX610ByteCommand UserCuttingPressure(sbyte value) => LX610ByteCommand.SP59_UserKnifePressureAdjuster(value);
		public sbyte UserCuttingPressure(LX610Status status) => status.UserKnifePressureOffset;
		public LX610ByteCommand UserXyCutterAdjustFactor(sbyte value) => LX610ByteCommand.SP63_UserXyCutterLengthAdjustmentFactor(value);
		public sbyte UserXyCutterAdjustFactor(LX610Status status) => status.UserXyAdjustment;
		/// <summary>
		/// User XY offsets use the Mode1 SP commands, the counterparts of the Mode2 user offsets in
		/// the die-cut section.
		/// </summary>
		public LX610ByteCommand UserXyCutterOffset(sbyte value) => LX610ByteCommand.SP16_Mode1UserCutterOffset(value);
		public sbyte UserXyCutterOffset(LX610Status status) => status.MODE1_UserCutterOffset;
		public LX610ByteCommand UserXyHorizontalOffset(sbyte value) => LX610ByteCommand.SP14_Mode1UserHorizontalOffset(value);
		public sbyte UserXyHorizontalOffset(LX610Status status) => status.MODE1_UserHorzOffset;
	}
}
