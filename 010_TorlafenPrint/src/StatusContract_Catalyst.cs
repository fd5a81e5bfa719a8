/*
 * Maps the Catalyst status record and byte-command set onto the shared module contracts, so
 * generic modules can read fields and build commands without knowing the Catalyst layout. Almost
 * every member either returns one field of a status snapshot or wraps its arguments in one
 * CatalystByteCommand factory call. Features this model lacks are handled in three ways: flags
 * such as HasPowerupButton and HasSideCutSetting are false, some reads return a fixed 0, and the
 * matching writes (and some reads) throw InvalidOperationException. The class has no fields, so
 * one instance can serve any number of status records.
 */
using System;

namespace Torlafen.Print
{
	public class StatusContract_Catalyst : Modules.ICoreContract<PrinterDefinitions.Catalyst.CatalystStatus>
	, Modules.IDeviceInfoContract<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Modules.IFactoryDefaultsContract<PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Modules.Errors.IErrorContract<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.ErrorFlags_Catalyst>
    , Modules.IDieCutAlignmentContract<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Modules.IFlashPageContract<PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Modules.ILabelFeedStatus<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Modules.ILoopUnwinderFlagStatus<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Modules.INetworkContract<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Modules.IPaperChipStatus<PrinterDefinitions.Catalyst.CatalystStatus>
    , Modules.IProductionStatus<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Modules.ISTM32Contract<PrinterDefinitions.Catalyst.CatalystStatus>
    , Modules.IStockFeedStatus<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Modules.ITrackCutCount<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Modules.IUsbSerialContract<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.CatalystByteCommand>
    , Printers.IManagedContract<PrinterDefinitions.Catalyst.CatalystStatus>
    , Modules.IXyCutterContract<PrinterDefinitions.Catalyst.CatalystStatus, PrinterDefinitions.Catalyst.CatalystByteCommand>
    {
        // This is an unchecked enum cast, so no value is rejected. Bits with no named
        // ErrorFlags_Catalyst member pass through unchanged inside the result.
        public PrinterDefinitions.Catalyst.ErrorFlags_Catalyst CastErrors(int errorFlags) => (PrinterDefinitions.Catalyst.ErrorFlags_Catalyst)errorFlags;
        public bool HasPowerupButton => false;

        // ParseStatus and SystemState both read the same SystemStatus character. The first decodes
        // it through StatusUtility, and the second returns it raw.
        public SystemStatus ParseStatus(PrinterDefinitions.Catalyst.CatalystStatus status) => Utilities.StatusUtility.ParseSystemStatus(status.SystemStatus);
        public char SystemState(PrinterDefinitions.Catalyst.CatalystStatus status) => status.SystemStatus;
        // The cut counters come from the pizza-wheel fields. The since-reset count is a 16-bit
        // value and is cleared by the command from GetResetCutCounterCommand. The lifetime total
        // is 32-bit and has no reset command here.
        public ushort CutsSinceLastReset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.PizzaWheelCutsSinceReset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand GetResetCutCounterCommand() => PrinterDefinitions.Catalyst.CatalystByteCommand.C14_ClearCutterCounter();
        public uint TotalNumberOfCuts(PrinterDefinitions.Catalyst.CatalystStatus status) => status.TotalPizzaWheelCuts;
        public byte[] ErrorBytes(PrinterDefinitions.Catalyst.CatalystStatus status) => status.ErrorFlag;

        public byte ModelNumber(PrinterDefinitions.Catalyst.CatalystStatus status) => status.ModelNumber;
        public byte OEM(PrinterDefinitions.Catalyst.CatalystStatus status) => status.OEMID;
        // ProductCode is taken from the status RecordType field, not from a separate product
        // field.
        public char ProductCode(PrinterDefinitions.Catalyst.CatalystStatus status) => status.RecordType;
        public int RecordNumber(PrinterDefinitions.Catalyst.CatalystStatus status) => status.RecordNumber;
        public PrinterDefinitions.Catalyst.CatalystByteCommand ResetFactoryDefaultCommand() => PrinterDefinitions.Catalyst.CatalystByteCommand.C15_RestoreFactoryDefaults();
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetFactoryDefaultCommand() => PrinterDefinitions.Catalyst.CatalystByteCommand.C16_SetFactoryDefaults();
        // The 16-bit cartridge value is split into two bytes because the C17 command takes it as
        // separate most- and least-significant bytes. For example, 0x1234 gives 0x12 and 0x34, and
        // 513 gives 2 and 1.
        public PrinterDefinitions.Catalyst.CatalystByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge) {
            // Shifting right by 8 moves the high byte down, and the byte cast drops everything
            // above it.
            byte cartridgeMSB = (byte)(oemCartridge >> 8);
            // Masking with 0xFF keeps only the low byte. For 0x1234 this leaves 0x34.
            byte cartridgeLSB = (byte)(oemCartridge & 0xFF);
            return PrinterDefinitions.Catalyst.CatalystByteCommand.C17_SetSystemModelAndOems(modelNumber, OEM, cartridgeMSB, cartridgeLSB);
        }

        public uint TotalPrints(PrinterDefinitions.Catalyst.CatalystStatus status) => status.TotalPrints;

        // The HC11 checksum and version/date are returned as the status character arrays
        // themselves. Any formatting is left to the caller.
        public char[] Hc11Checksum(PrinterDefinitions.Catalyst.CatalystStatus status) => status.ChecksumFW;
        public char[] Hc11VersionNumberAndDate(PrinterDefinitions.Catalyst.CatalystStatus status) => status.VersionDate;
        public byte PgaVersion(PrinterDefinitions.Catalyst.CatalystStatus status) => status.PGAVersion;
        // The mode is converted to a byte with an unchecked cast. If the enum's underlying value
        // did not fit in a byte, only its low 8 bits would reach the command.
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetTopOfFormCommand(TopOfFormSensorModes mode) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP28_TopOfFormSensorMode((byte)mode);
        public byte TOFSensorCalibration(PrinterDefinitions.Catalyst.CatalystStatus status) => status.TOFSensorCal;
        public TopOfFormSensorModes TOFSensorMode(PrinterDefinitions.Catalyst.CatalystStatus status) => status.TOFSensorMode;
        public byte TopOfFormSensorHigh(PrinterDefinitions.Catalyst.CatalystStatus status) => status.TofSensorHigh;
        public byte TopOfFormSensorLow(PrinterDefinitions.Catalyst.CatalystStatus status) => status.TofSensorLow;

        // Loop creation is reported as enabled when the FeedPrintLength flag is set in SystemMode.
        public bool EnableLoopCreation(PrinterDefinitions.Catalyst.CatalystStatus status) => status.SystemMode.HasFlag(PrinterDefinitions.Catalyst.SystemModeFlags_Catalyst.FeedPrintLength);
        // The command is built from the whole SystemMode byte of the given snapshot, with only the
        // FeedPrintLength bit set or cleared. Every other mode bit is written back exactly as the
        // snapshot recorded it. A stale snapshot would therefore overwrite mode changes made since
        // it was read.
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetEnableLoopCreation(PrinterDefinitions.Catalyst.CatalystStatus status, bool enabled) {
            byte SP3Adjust = (byte)(Utilities.FlagUtilities.SetByteEnumFlag(status.SystemMode, PrinterDefinitions.Catalyst.SystemModeFlags_Catalyst.FeedPrintLength, enabled));
            return PrinterDefinitions.Catalyst.CatalystByteCommand.SP23_SystemModeControl(SP3Adjust);
        }



        // Only the fourth, fifth and sixth MAC octets are exposed. Each is read separately from
        // the status, and all three are written together by one store command.
        public byte MacOctet4(PrinterDefinitions.Catalyst.CatalystStatus status) => status.MacOctet4;
        public byte MacOctet5(PrinterDefinitions.Catalyst.CatalystStatus status) => status.MacOctet5;
        public byte MacOctet6(PrinterDefinitions.Catalyst.CatalystStatus status) => status.MacOctet6;
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetMacAddressCommand(byte octet4, byte octet5, byte octet6) => PrinterDefinitions.Catalyst.CatalystByteCommand.NewST07_StoreNewMacAddress(octet4, octet5, octet6);

        // The full media length is a 16-bit number, but the remaining length is returned as raw
        // bytes. Decoding that value is up to the caller.
        public byte MediaIdNumber(PrinterDefinitions.Catalyst.CatalystStatus status) => status.MediaPartNumber;
        public ushort MediaLengthFull(PrinterDefinitions.Catalyst.CatalystStatus status) => status.StartingMediaLength;
        public byte[] MediaLengthRemaining(PrinterDefinitions.Catalyst.CatalystStatus status) => status.MediaLengthRemaining;

        // These production-test readings (average speed, nominal PWM and PWM variation) come from
        // the Test* status fields filled by the carrier and feed test commands below.
        public byte AverageSpeed(PrinterDefinitions.Catalyst.CatalystStatus status) => status.TestSpeedAverage;
        public PrinterDefinitions.Catalyst.CatalystByteCommand CarrierMechanismTestCommand() => PrinterDefinitions.Catalyst.CatalystByteCommand.C29_CarrierMotorTestFunction();
        public PrinterDefinitions.Catalyst.CatalystByteCommand ClearChangeCountsCommand() => PrinterDefinitions.Catalyst.CatalystByteCommand.C14_ClearPrintAndPenChangeCounts();
        public PrinterDefinitions.Catalyst.CatalystByteCommand FeedMechanismTestCommand() => PrinterDefinitions.Catalyst.CatalystByteCommand.C30_FeedMechanismTestFunction();
        public byte NominalPWM(PrinterDefinitions.Catalyst.CatalystStatus status) => status.TestPwmNominal;
        public byte VariationPWM(PrinterDefinitions.Catalyst.CatalystStatus status) => status.TestPwmChange;

        // All four arguments are forwarded unchanged. Any range checking, or splitting of a
        // distance across distance1 and distance2, is done by the caller or by
        // CatalystByteCommand.
        public PrinterDefinitions.Catalyst.CatalystByteCommand DoFeedMovement(byte direction, byte speedSelect, byte distance1, byte distance2) => PrinterDefinitions.Catalyst.CatalystByteCommand.C25_DoFeedMovements(direction, speedSelect, distance1, distance2);
        public byte FeedSpeed(PrinterDefinitions.Catalyst.CatalystStatus status) => status.FeedSpeed;


        // Returns true for every status, so this model is always treated as having a cutter.
        public bool IsCutterModel(PrinterDefinitions.Catalyst.CatalystStatus status) => true;

        // Media counts as fed for any MediaStatus except NoStatus, including values with no named
        // member.
        public bool IsMediaFed(PrinterDefinitions.Catalyst.CatalystStatus status) => status.MediaStatus != PrinterDefinitions.Catalyst.MediaStatus_Catalyst.NoStatus;
        // This is read from MaxTOFSearchDistance and written through SetMaxSearchLengthCommand
        // (SP25).
        public byte MaxLabelSearchLength(PrinterDefinitions.Catalyst.CatalystStatus status) => status.MaxTOFSearchDistance;

        public byte PaperOutCalibration(PrinterDefinitions.Catalyst.CatalystStatus status) => status.PaperOutCal;
        public PrinterDefinitions.Catalyst.CatalystByteCommand PaperOutCalibrationCommand() => PrinterDefinitions.Catalyst.CatalystByteCommand.C19_CalibratePaperOut();
        public byte PaperOutSensorValue(PrinterDefinitions.Catalyst.CatalystStatus status) => status.PaperOutSensorValue;

        // The present count, mode and delay read here are written by SetPresentOnCountCommand
        // (SP22), SetPresentModeCommand (SP27) and SetPresentTimerCommand (SP15). The delay is
        // read from the PresentDelay field.
        public byte PresentCount(PrinterDefinitions.Catalyst.CatalystStatus status) => status.PresentCount;
        public StockPresentModes PresentMode(PrinterDefinitions.Catalyst.CatalystStatus status) => status.PresentMode;
        public byte PresentTimer(PrinterDefinitions.Catalyst.CatalystStatus status) => status.PresentDelay;
        public byte PrintSpeed(PrinterDefinitions.Catalyst.CatalystStatus status) => status.PrintSpeed;
        public byte ReverseSpeed(PrinterDefinitions.Catalyst.CatalystStatus status) => status.ReverseFeedSpeed;
        public byte RollFeedSpeed(PrinterDefinitions.Catalyst.CatalystStatus status) => status.FeedRollSpeed;

        // Each speed setter pairs with a getter above: feed with SP16, print with SP17, reverse
        // with SP18 and roll with SP19. The byte value is passed through without range checks.
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetFeedSpeedCommand(byte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP16_FeedForwardSpeedLimit(value);
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetMaxSearchLengthCommand(byte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP25_MaximumLabelLengthForTopOfFormSearch(value);
        // As with the top-of-form mode, the enum is cast to a byte, so only its low 8 bits are
        // sent.
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetPresentModeCommand(StockPresentModes value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP27_PresentMode((byte)value);
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetPresentOnCountCommand(byte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP22_PresentCount(value);
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetPresentTimerCommand(byte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP15_PresentTime(value);
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetPrintSpeedCommand(byte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP17_FeedPrintSpeedLimit(value);
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetReverseSpeedCommand(byte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP18_FeedReverseSpeedLimit(value);
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetRollFeedSpeedCommand(byte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP19_FeedRollPullingSpeed(value);
        // The cutter test command is always built with the same fixed argument, so every call
        // produces an identical command.
        public PrinterDefinitions.Catalyst.CatalystByteCommand ToggleCutterCommand() => PrinterDefinitions.Catalyst.CatalystByteCommand.C2D_CutterTestFunction(0);

        // The string copies every character of USBSerialNum, including any padding or NUL
        // characters, because the string constructor does not trim. A null array gives an empty
        // string.
        public string GetUsbSerialNumber(PrinterDefinitions.Catalyst.CatalystStatus status) => new string(status.USBSerialNum);
        public PrinterDefinitions.Catalyst.CatalystByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3) => PrinterDefinitions.Catalyst.CatalystByteCommand.C0C_SetUsbSerialNumber(value1, value2, value3);

        // Both flash page commands address a page by one byte. Storing sends the given
        // ByteSequence unchanged, and reading only requests the page.
        public PrinterDefinitions.Catalyst.CatalystByteCommand GetFlashPageData(byte page) => PrinterDefinitions.Catalyst.CatalystByteCommand.C12_RequestFlashPageData(page);
        public PrinterDefinitions.Catalyst.CatalystByteCommand SendFlashPageData(byte page, PrinterDefinitions.ByteSequence data) => PrinterDefinitions.Catalyst.CatalystByteCommand.C11_StoreFlashPageData(page, data);


        // Side cut is reported as unsupported. Both SideCutEnabled overloads below throw, so
        // callers must check this flag before using them.
        public bool HasSideCutSetting => false;
        // Both AbortCutOnCoverOpen overloads throw InvalidOperationException, so no status read or
        // command is available for this setting on this model.
        public PrinterDefinitions.Catalyst.CatalystByteCommand AbortCutOnCoverOpen(bool value, PrinterDefinitions.Catalyst.CatalystStatus status) => throw new InvalidOperationException("Catalyst has no abort cut on cover open option");
        public bool AbortCutOnCoverOpen(PrinterDefinitions.Catalyst.CatalystStatus status) => throw new InvalidOperationException("Catalyst does not support aborting cut on cover open settings.");
        // Most cutter settings are overload pairs. The overload taking a status reads the current
        // value, and the overload taking a value builds the command that sets it.
        public byte CuttingPressure(PrinterDefinitions.Catalyst.CatalystStatus status) => status.KnifeCuttingPressure;
        public PrinterDefinitions.Catalyst.CatalystByteCommand CuttingPressure(byte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP33_KnifePressureLevel(value);
        public PrinterDefinitions.Catalyst.CatalystByteCommand FactoryXyCutterAdjustmentFactor(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP41_FactoryXyLengthAdjustmentFactor(value);
        public sbyte FactoryXyCutterAdjustmentFactor(PrinterDefinitions.Catalyst.CatalystStatus status) => status.FactoryXyCutterAdjustmentFactor;
        // The XY cutter offset uses the FactoryCutterDistance field and SP07. This is separate
        // from the die-cut FactoryCutterDistance method below, which uses
        // FactoryDieCutCutterDistance and SP05.
        public ushort FactoryXyCutterOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.FactoryCutterDistance;
        public PrinterDefinitions.Catalyst.CatalystByteCommand FactoryXyCutterOffset(ushort value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP07_FactoryCutterDistance(value);
        // The XY horizontal offset uses FactoryHorzDistance and SP03. The die-cut
        // FactoryHorizontalDistance uses its own field and SP46.
        public ushort FactoryXyHorizontalOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.FactoryHorzDistance;
        public PrinterDefinitions.Catalyst.CatalystByteCommand FactoryXyHorizontalOffset(ushort value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP03_FactoryHorizontalDistance(value);
        // The four knife pressure offsets are signed bytes (−128 to 127): forward uses SP36,
        // reverse SP37, left-to-right SP35 and right-to-left SP34.
        public sbyte ForwardPressureOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.KnifeforwardPressureOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand ForwardPressureOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP36_ForwardPressureOffset(value);
        // The HPGL offsets read the PlotToPrint status fields. Horizontal is written with SP38 and
        // vertical with SP39.
        public sbyte HpglHorizontalOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.PlotToPrintHorizontalOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand HpglHorizontalOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP38_HpglHorizontalOffset(value);
        public sbyte HpglVerticalOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.PlotToPrintVerticalOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand HpglVerticalOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP39_HpglVerticalOffset(value);
        // The knife-down calibration is always built with the same two fixed arguments, so it
        // carries no caller input.
        public PrinterDefinitions.Catalyst.CatalystByteCommand KnifeDownCalibrationCommand() => PrinterDefinitions.Catalyst.CatalystByteCommand.C2E_KnifeDownTestAndCalibration(170, 000);
        public byte LabelGapAdder(PrinterDefinitions.Catalyst.CatalystStatus status) => status.ExtraLabelGapAdder;
        public PrinterDefinitions.Catalyst.CatalystByteCommand LabelGapAdder(byte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP40_LabelGapAdder(value);
        public sbyte LeftToRightPressureOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.KnifeLeftToRightPressureOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand LeftToRightPressureOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP35_LeftToRightPressureOffset(value);

        public sbyte ReversePressureOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.KnifeReversePressureOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand ReversePressureOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP37_ReversePressureOffset(value);
        public sbyte RightToLeftPressureOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.KnifeRightToLeftPressureOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand RightToLeftPressureOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP34_RightToLeftPressureOffset(value);
        public bool SideCutEnabled(PrinterDefinitions.Catalyst.CatalystStatus status) => throw new InvalidOperationException("Catalyst does not support Side Cut enabled");
        public PrinterDefinitions.Catalyst.CatalystByteCommand SideCutEnabled(bool value, PrinterDefinitions.Catalyst.CatalystStatus status) => throw new InvalidOperationException("Catalyst has no Side Cut option");
        // The user cutting pressure is a signed offset held in UserKnifePressureOffset (SP44). The
        // unsigned CuttingPressure above uses KnifeCuttingPressure (SP33).
        public sbyte UserCuttingPressure(PrinterDefinitions.Catalyst.CatalystStatus status) => status.UserKnifePressureOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand UserCuttingPressure(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP44_UserKnifePressureOffset(value);
        public sbyte UserXyCutterAdjustFactor(PrinterDefinitions.Catalyst.CatalystStatus status) => status.UserXyCutterAdjustmentFactory;
        public PrinterDefinitions.Catalyst.CatalystByteCommand UserXyCutterAdjustFactor(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP48_UserXyLengthAdjustmentFactor(value);
        // The XY cutter offset reads the UserCutterOffset field and writes SP14. The die-cut
        // UserCutterOffset method uses UserDieCutCutterOffset and SP13, so the similar names refer
        // to different settings.
        public sbyte UserXyCutterOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.UserCutterOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand UserXyCutterOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP14_UserCutterOffset(value);
        public sbyte UserXyHorizontalOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.UserHorizontalOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand UserXyHorizontalOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP12_UserHorizontalOffset(value);
        public PrinterDefinitions.Catalyst.CatalystByteCommand FactoryCutterDistance(ushort value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP05_FactoryDieCutCutterDistance(value);
        public ushort FactoryCutterDistance(PrinterDefinitions.Catalyst.CatalystStatus status) => status.FactoryDieCutCutterDistance;
        public PrinterDefinitions.Catalyst.CatalystByteCommand FactoryHorizontalDistance(ushort value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP46_FactoryDieCutHorizontalDistance(value);
        public ushort FactoryHorizontalDistance(PrinterDefinitions.Catalyst.CatalystStatus status) => status.FactoryDieCutHorizontalDistance;
        // Present distance is not supported. The read returns a fixed 0, but the write throws, so
        // code that reads this value and writes it back will fail.
        public PrinterDefinitions.Catalyst.CatalystByteCommand FactoryPresentDistance(ushort value) => throw new InvalidOperationException("Catalyst does not support present distance");
        public ushort FactoryPresentDistance(PrinterDefinitions.Catalyst.CatalystStatus status) => 0;
        // The top-of-form distance pairs FactoryTOFDistance with SP01. The user top-of-form offset
        // below pairs its own field with SP11.
        public ushort FactoryTopOfFormDistance(PrinterDefinitions.Catalyst.CatalystStatus status) => status.FactoryTOFDistance;
        public PrinterDefinitions.Catalyst.CatalystByteCommand FactoryTopOfFormDistance(ushort value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP01_FactoryTopOfFormDistance(value);
        public sbyte UserCutterOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.UserDieCutCutterOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand UserCutterOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP13_UserDieCutCutterOffset(value);
        public PrinterDefinitions.Catalyst.CatalystByteCommand UserHorizontalOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP45_UserDieCutHorizontalOffset(value);
        public sbyte UserHorizontalOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.UserDieCutHorizontalOffset;
        // This has the same asymmetry as present distance: the read gives 0 and the write throws.
        public sbyte UserPresentOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => 0;
        public PrinterDefinitions.Catalyst.CatalystByteCommand UserPresentOffset(sbyte value) => throw new InvalidOperationException("Catalyst does not support present offset");
        public sbyte UserTopOfFormOffset(PrinterDefinitions.Catalyst.CatalystStatus status) => status.UserTopOfFormOffset;
        public PrinterDefinitions.Catalyst.CatalystByteCommand UserTopOfFormOffset(sbyte value) => PrinterDefinitions.Catalyst.CatalystByteCommand.SP11_UserTopOfFormOffset(value);

        // The STM32 firmware date and version are returned as raw byte arrays. Any formatting is
        // left to the caller.
        public byte[] Stm32FirmwareDate(PrinterDefinitions.Catalyst.CatalystStatus status) => status.Stm32FirmwareDate;
        public byte[] STM32Version(PrinterDefinitions.Catalyst.CatalystStatus status) => status.STM32FirmwareVersion;
    }
}
