/*
 * Adapts the cassette printer's status record and byte command set to the generic module
 * contracts, so shared modules can work with this printer without knowing its record layout. Each
 * getter reads one field of a CassettePrinterStatus snapshot passed in. Each command method
 * returns a CassettePrinterByteCommand from a factory without sending it; the modules built in
 * CassettePrinter take this object, send those commands and read status through the device
 * interface. The class holds no fields, so one instance can serve every module. It also supplies
 * the two methods that let autoloader commands travel inside cassette commands and autoloader
 * state be read out of the cassette status.
 */
namespace Torlafen.Print.Printers.Cassette
{
	using System.Collections.Generic;
	using Torlafen.Print.Connection;
	using Torlafen.Print.Modules.Autoloader;
	using Torlafen.Print.Modules.Errors;
	using Common.Logging;
	using PrinterDefinitions.Autoloader;
	using Torlafen.Print.Modules.Ribbon;
	using Torlafen.Print.Modules;
	using PrinterDefinitions.Cassette;
	using Torlafen.Print.DeviceInterface;
	using Torlafen.Print.PrinterDefinitions;
	using Torlafen.Print.OEM;
	using Torlafen.Print.Utilities;

	public class CassetteContract : Modules.ICoreContract<CassettePrinterStatus>,
		IDeviceInfoContract<CassettePrinterStatus, CassettePrinterByteCommand>,
		IFactoryDefaultsContract<CassettePrinterByteCommand>,
		IErrorContract<CassettePrinterStatus, ErrorFlags_Cassette>,
		IFlashPageContract<CassettePrinterByteCommand>,
		IUsbSerialContract<CassettePrinterStatus, CassettePrinterByteCommand>,
		IRibbonContract<CassettePrinterStatus, CassettePrinterByteCommand>,
		IManagedContract<CassettePrinterStatus>,
		ICassettePrinterContract<CassettePrinterStatus, CassettePrinterByteCommand>
	{
		/// <summary>
		/// The int is cast straight to the flags enum with no range check, so bits that match no
		/// named member stay set and are passed on unchanged.
		/// </summary>
		public ErrorFlags_Cassette CastErrors(int errorFlags) => (ErrorFlags_Cassette) errorFlags;
		public bool HasPowerupButton => true;

		/// <summary>
		/// Only the single system-state character of the status feeds this parse; SystemState below
		/// returns that same character unparsed.
		/// </summary>
		public SystemStatus ParseStatus(CassettePrinterStatus status) => status.SystemStatus.ParseSystemStatus();
		public char SystemState(CassettePrinterStatus status) => status.SystemStatus;
		public byte[] ErrorBytes(CassettePrinterStatus status) => status.ErrorFlag;
		public byte ModelNumber(CassettePrinterStatus status) => status.ModelNo;
		public byte OEM(CassettePrinterStatus status) => status.OEMID;
		public char ProductCode(CassettePrinterStatus status) => status.RecordType2;
		public int RecordNumber(CassettePrinterStatus status) => status.RecordNo;
		/// <summary>
		/// ResetFactoryDefaultCommand yields the C15 restore command and SetFactoryDefaultCommand
		/// the C16 save command, so the two must not be swapped when wiring a reset or save action.
		/// </summary>
		public CassettePrinterByteCommand ResetFactoryDefaultCommand() => CassettePrinterByteCommand.C15_RestoreFactoryDefaults();
		public CassettePrinterByteCommand SetFactoryDefaultCommand() => CassettePrinterByteCommand.C16_SaveFactoryDefaults();

		public CassettePrinterByteCommand SystemModelOemCommand(byte modelNumber, byte OEM, ushort oemCartridge) =>
			CassettePrinterByteCommand.C17_SetSystemModelAndOem(modelNumber, OEM);

		public uint TotalPrints(CassettePrinterStatus status) => status.PrintsTotal;
		/// <summary>
		/// GetFlashPageData builds a C12 request and SendFlashPageData a C11 store, both addressed
		/// by one page byte; CassettePrinter's ArbitraryFlashPage gets these builders through this
		/// contract.
		/// </summary>
		public CassettePrinterByteCommand GetFlashPageData(byte page) => CassettePrinterByteCommand.C12_RequestFlashPageData(page);
		public CassettePrinterByteCommand SendFlashPageData(byte page, ByteSequence data) => CassettePrinterByteCommand.C11_StoreFlashPageData(page, data);
		public char[] Hc11Checksum(CassettePrinterStatus status) => status.FChecksum;
		public char[] Hc11VersionNumberAndDate(CassettePrinterStatus status) => status.VersionDate;
		public byte PgaVersion(CassettePrinterStatus status) => status.PgaVersion;
		/// <summary>
		/// The whole char array becomes the string, so any padding characters in the status field
		/// stay in the result.
		/// </summary>
		public string GetUsbSerialNumber(CassettePrinterStatus status) => new string(status.UsbSerial);

		/// <summary>
		/// The three serial bytes go into the command unchanged and in argument order.
		/// </summary>
		public CassettePrinterByteCommand SetUsbSerialNumber(byte value1, byte value2, byte value3)
			=> CassettePrinterByteCommand.C0C_SetUsbSerialForEnumeration(value1, value2, value3);

		public int BlackRibbonOverage => 900;
		public int ColorRibbonOverage => 0;
		public CassettePrinterByteCommand DoPrintheadLifterToggle() => CassettePrinterByteCommand.C0A_ToggleHeadLifter();
		public CassettePrinterByteCommand DoResetPrinterCommand() => CassettePrinterByteCommand.C05_ResetSystem();
		public CassettePrinterByteCommand DoRibbonCalibrationCommand() => CassettePrinterByteCommand.C10_DoRibbonCalibration();
		/// <summary>
		/// From here to GetTopOfFormOffset each getter only reads a field of the status snapshot
		/// passed in; nothing is sent to the device.
		/// </summary>
		public byte GetBlackHeatLevel(CassettePrinterStatus status) => status.BlackLevel;
		public byte GetColorHeatLevel(CassettePrinterStatus status) => status.ColorLevel;
		public char GetCoverOpenFlag(CassettePrinterStatus status) => status.CoverStatus;
		public ushort GetHeadResistance(CassettePrinterStatus status) => status.HeadResistance;
		public sbyte GetHorizontalOffset(CassettePrinterStatus status) => status.HorizontalOffset;
		public byte GetPrintheadThermSensorHigh(CassettePrinterStatus status) => status.PrintheadThermSensorHigh;
		public byte GetPrintheadThermSensorLow(CassettePrinterStatus status) => status.PrintheadThermSensorLow;
		public byte GetPrintheadThermSensorValue(CassettePrinterStatus status) => status.PrintheadThermSensorValue;
		public byte GetPrintHeadVoltage(CassettePrinterStatus status) => status.HeadVoltage;
		public byte GetPrintHeadVoltageHigh(CassettePrinterStatus status) => status.HeadVoltageHigh;
		public byte GetPrintHeadVoltageLow(CassettePrinterStatus status) => status.HeadVoltageLow;
		public sbyte GetRibbonBurnAdjustColor2(CassettePrinterStatus status) => status.Type2ColorAdjust;
		public sbyte GetRibbonBurnAdjustMono2(CassettePrinterStatus status) => status.Type2MonoAdjust;
		public ushort GetRibbonPanels(CassettePrinterStatus status) => status.RibbonPanels;
		public ulong GetRibbonSerial(CassettePrinterStatus status) => status.RibbonSerialNo;
		public byte GetRibbonType(CassettePrinterStatus status) => status.RibbonType;
		public sbyte GetTopOfFormOffset(CassettePrinterStatus status) => status.VerticalOffset;
		/// <summary>
		/// The setters from here return system page commands that carry the value as given, with no
		/// range check in this class; sending them is left to the caller.
		/// </summary>
		public CassettePrinterByteCommand SetBlackHeatLevel(byte value) => CassettePrinterByteCommand.SP12_DriverMonoHeatLevel(value);
		public CassettePrinterByteCommand SetColorHeatLevel(byte value) => CassettePrinterByteCommand.SP13_DriverColorHeatLevel(value);
		public CassettePrinterByteCommand SetHeadResistance(ushort value) => CassettePrinterByteCommand.SP01_HeadResistance(value);
		public CassettePrinterByteCommand SetHorizontalOffset(sbyte value) => CassettePrinterByteCommand.SP11_HorizontalOffset(value);
		/// <summary>
		/// Unlike the other setters, this one builds its system page command through the generic
		/// builder with a raw field number rather than a named factory.
		/// </summary>
		public CassettePrinterByteCommand SetPrinterControlMode(byte value) => CassettePrinterByteCommand.SystemPageBuilder().Build(0x13, value);

		public CassettePrinterByteCommand
			SetRibbonBurnAdjustColor2(sbyte value) => CassettePrinterByteCommand.SP08_Type2ColorRibbonHeatAdjustment(value);

		public CassettePrinterByteCommand
			SetRibbonBurnAdjustMono2(sbyte value) => CassettePrinterByteCommand.SP07_Type2MonoRibbonHeatAdjustment(value);

		public CassettePrinterByteCommand SetTopOfFormOffset(sbyte value) => CassettePrinterByteCommand.SP10_TofOffset(value);
		public byte GetBluePwm(CassettePrinterStatus status) => status.BluePWM;
		public byte GetBlueSensorValue(CassettePrinterStatus status) => status.BlueValue;
		/// <summary>
		/// LED 1 calibration maps to the blue ribbon calibration field and LED 2 to the yellow one.
		/// </summary>
		public byte GetLed1Calibration(CassettePrinterStatus status) => status.RibbonBlueCalibration;
		public byte GetLed2Calibration(CassettePrinterStatus status) => status.RibbonYellowCalibration;
		public byte GetYellowPwm(CassettePrinterStatus status) => status.YellowPWM;
		public byte GetYellowSensorValue(CassettePrinterStatus status) => status.YellowValue;
		public CassettePrinterByteCommand DoLoadAndEjectCassette() => CassettePrinterByteCommand.C0F_DoCassetteLoadAndEjectCycle();
		public byte GetCassetteInSensorHigh(CassettePrinterStatus status) => status.CassetteSensorHigh;
		public byte GetCassetteInSensorLow(CassettePrinterStatus status) => status.CassetteSensorLow;
		public byte GetCassetteSensorTestValue(CassettePrinterStatus status) => status.CassetteInSensorLowLedTestValue;

		/// <summary>
		/// CassettePrinter passes this method to DependentDevice as its way of reaching the
		/// autoloader: each autoloader command's bytes are wrapped in a pass-through cassette
		/// command.
		/// </summary>
		public CassettePrinterByteCommand DoForwardCommand(IEnumerable<byte> command)
			=> CassettePrinterByteCommand.C1d_FeedDataThroughToTheRobotSystem(command);

		/// <summary>
		/// Convert.ToByte throws OverflowException when the display sequence is longer than 255
		/// bytes, so the length prefix cannot silently wrap to a smaller number.
		/// </summary>
		public CassettePrinterByteCommand DoSetRobotDisplay(ByteSequence displayBytes) =>
			CassettePrinterByteCommand.C18_SetPrinterDisplayStringForTowerSystem(
				System.Convert.ToByte(displayBytes.Length), displayBytes);

		/// <summary>
		/// Also passed to DependentDevice, so the autoloader's state is taken from the nested
		/// status inside each cassette status record.
		/// </summary>
		public ForwardedAutoloaderStatus GetAutoloaderStatus(CassettePrinterStatus status) => status.AutoloaderStatus;
		public byte GetCassetteLoadMode(CassettePrinterStatus status) => status.CassetteLoadMode;
		public byte GetCassetteLoadTimer(CassettePrinterStatus status) => status.CassetteLoadTimer;
		public byte GetPrintStatus(CassettePrinterStatus status) => status.PrintStatus;
		/// <summary>
		/// Load mode and load timer are written as separate system page fields, each taking its
		/// byte unchanged.
		/// </summary>
		public CassettePrinterByteCommand SetCassetteLoadMode(byte value) => CassettePrinterByteCommand.SP15_CassetteInMode(value);
		public CassettePrinterByteCommand SetCassetteLoadTimer(byte value) => CassettePrinterByteCommand.SP16_CassetteInDelayTime(value);
	}
}
