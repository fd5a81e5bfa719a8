/*
 * Maps fields of a status record to the values the printer modules ask for, and builds the byte
 * commands they send. It holds no state: getters read only the status they are given, and setters
 * build a command from the SlideEvoByteCommand factory methods. The mode setters are the exception
 * to plain pass-through. They read the current printer control mode from the supplied status,
 * change one flag, and return an SP15 command carrying the whole mode byte, so the status passed
 * in must be current or the other flags are written back stale.
 */
using System;

using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Ribbon;
using Torlafen.Print.Modules.Puffer;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Modules.Slides;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.SlideEvo;
using Torlafen.Print.Utilities;

namespace Torlafen.Print
{
	/// <summary>
	/// Creates an instance of a contract for classes that need to interact with a Slide Evolution printer instance.
	/// </summary>
	public class StatusContract_SlideEvo :
		IDeviceInfoContract<SlideEvoStatus, SlideEvoByteCommand>,
		IFactoryDefaultsContract<SlideEvoByteCommand>,
		IErrorContract<SlideEvoStatus, ErrorFlags_SlideEvo>,
		IFlashPageContract<SlideEvoByteCommand>,
		INetworkContract<SlideEvoStatus, SlideEvoByteCommand>,
		ICoreContract<SlideEvoStatus>,
		ISTM32Contract<SlideEvoStatus>,
		IUsbSerialContract<SlideEvoStatus, SlideEvoByteCommand>,
		IRibbonContract<SlideEvoStatus, SlideEvoByteCommand>,
		IManagedContract<SlideEvoStatus>,
		ISlideContract<SlideEvoStatus, SlideEvoByteCommand>,
		IPufferContract<SlideEvoStatus, SlideEvoByteCommand>
	{
		/// <summary>
		/// A plain cast of the control mode to the flag enum with no range check, so any bit
		/// pattern is accepted.
		/// </summary>
		public SystemModeFlags_SlideEvo GetSystemMode(SlideEvoStatus status) => (SystemModeFlags_SlideEvo)status.PrinterControlMode;

		/// <summary>
		/// Casts the raw flag word to ErrorFlags_SlideEvo without validation; bits the enum does
		/// not name stay in the result.
		/// </summary>
		public ErrorFlags_SlideEvo CastErrors(Int32 errorFlags) => (ErrorFlags_SlideEvo)errorFlags;

		// We never got the M0E command, so we just supply
		// these horrible Magic Numbers.
		public Int32 BlackRibbonOverage => 900;
		/// <summary>
		/// Like the black value, this is a constant, and neither one reads the status.
		/// </summary>
		public Int32 ColorRibbonOverage => 0;


		#region IDeviceInfoContract

		/// <summary>
		/// Constant true for this contract; no status field is consulted.
		/// </summary>
		public Boolean HasPowerupButton => true;
		/// <summary>
		/// Parsing is delegated to ParseSystemStatus on the same status character that SystemState
		/// returns raw.
		/// </summary>
		public SystemStatus ParseStatus(SlideEvoStatus status) => status.SystemStatus.ParseSystemStatus();
		public Char SystemState(SlideEvoStatus status) => status.SystemStatus;
		public Byte[] ErrorBytes(SlideEvoStatus status) => status.ErrorFlag;
		public Byte ModelNumber(SlideEvoStatus status) => status.ModelNumber;
		public Byte OEM(SlideEvoStatus status) => status.OemId;
		public Char ProductCode(SlideEvoStatus status) => status.RecordType;
		public Int32 RecordNumber(SlideEvoStatus status) => status.RecordNumber;

		#endregion


		#region IFactoryDefaultsContract

		public SlideEvoByteCommand ResetFactoryDefaultCommand() => SlideEvoByteCommand.C15_RestoreFactoryDefaultsFromFlash();
		public SlideEvoByteCommand SetFactoryDefaultCommand() => SlideEvoByteCommand.C16_SetFactoryDefaultsToFlash();
		public SlideEvoByteCommand SystemModelOemCommand(Byte modelNumber, Byte oem, UInt16 oemCartridge) =>
			SlideEvoByteCommand.C17_SetSystemModelAndOemS(modelNumber, oem);

		/// <summary>
		/// Reads the counter kept in the status, so the total reflects the last status received
		/// rather than a fresh query.
		/// </summary>
		public UInt32 TotalPrints(SlideEvoStatus status) => status.TotalNumberOfSlidesPrinted;

		#endregion


		#region IFlashPageContract

		/// <summary>
		/// The page byte is passed through unchanged to both the request and the store command.
		/// </summary>
		public SlideEvoByteCommand GetFlashPageData(Byte page) => SlideEvoByteCommand.C12_RequestFlashPageData(page);
		public SlideEvoByteCommand SendFlashPageData(Byte page, ByteSequence data) => SlideEvoByteCommand.C11_StoreFlashPageData(page, data);

		#endregion


		#region ICoreFirmware

		/// <summary>
		/// Checksum and version come back as raw character arrays, with no formatting done here.
		/// </summary>
		public Char[] Hc11Checksum(SlideEvoStatus status) => status.ChecksumOfFirmware;
		public Char[] Hc11VersionNumberAndDate(SlideEvoStatus status) => status.VersionNumberAndDate;
		public Byte PgaVersion(SlideEvoStatus status) => status.PgaVersionNumber;

		#endregion

		#region ISTM32FirmwareContract

		/// <summary>
		/// Both return the raw byte arrays from the status with no decoding or length check.
		/// </summary>
		public Byte[] Stm32FirmwareDate(SlideEvoStatus status) => status.Stm32FirmwareDateInBcdMmDdYy;
		public Byte[] STM32Version(SlideEvoStatus status) => status.Stm32FirmwareVersionInBcdHhll;

		#endregion


		#region IUsbSerialNumber

		/// <summary>
		/// A null serial array yields an empty string. Otherwise the characters are copied into a
		/// new string as they are, with no trimming.
		/// </summary>
		public String GetUsbSerialNumber(SlideEvoStatus status) => status.UsbSerialNumber == null ? "" : new String(status.UsbSerialNumber);
		public SlideEvoByteCommand SetUsbSerialNumber(Byte value1, Byte value2, Byte value3) =>
			SlideEvoByteCommand.C0C_SetUsbSerialForEnumeration(value1, value2, value3);

		#endregion


		#region INetworkContract

		/// <summary>
		/// Only three MAC octets are carried, mapped from MacAddress indices 0, 1 and 2 to octets
		/// 4, 5 and 6. An array shorter than three throws IndexOutOfRangeException.
		/// </summary>
		public Byte MacOctet4(SlideEvoStatus status) => status.MacAddress[0];
		public Byte MacOctet5(SlideEvoStatus status) => status.MacAddress[1];
		public Byte MacOctet6(SlideEvoStatus status) => status.MacAddress[2];

		/// <summary>
		/// Takes the same three octets in the same order that the getters above return them.
		/// </summary>
		public SlideEvoByteCommand SetMacAddressCommand(Byte octet4, Byte octet5, Byte octet6) => SlideEvoByteCommand.ST07_MacAddressCommand(octet4, octet5, octet6);

		#endregion


		#region IRibbonContract

		/// <summary>
		/// These three take no arguments and only build the command; nothing happens on the device
		/// until the caller sends it.
		/// </summary>
		public SlideEvoByteCommand DoPrintheadLifterToggle() => SlideEvoByteCommand.C0A_ToggleLifter();
		public SlideEvoByteCommand DoResetPrinterCommand() => SlideEvoByteCommand.C05_ResetTheSystem();
		public SlideEvoByteCommand DoRibbonCalibrationCommand() => SlideEvoByteCommand.C10_DoRibbonCalibrationForColorRibbon();

		public Byte GetBlackHeatLevel(SlideEvoStatus status) => status.DriverHeatLevelForBlack;
		public Byte GetColorHeatLevel(SlideEvoStatus status) => status.DriverHeatLevelForColor;
		public Char GetCoverOpenFlag(SlideEvoStatus status) => status.CoverFlag;
		public UInt16 GetHeadResistance(SlideEvoStatus status) => status.HeadResistance;
		/// <summary>
		/// The horizontal and top-of-form offsets given to the ribbon contract are the low head
		/// pressure values; the high pressure pair is read in the puffer region below.
		/// </summary>
		public SByte GetHorizontalOffset(SlideEvoStatus status) => status.LowHeadPressureHorizontalOffset;
		public Byte GetPrintheadThermSensorHigh(SlideEvoStatus status) => status.PrintHeadThermistorHighValue;
		public Byte GetPrintheadThermSensorLow(SlideEvoStatus status) => status.PrintHeadThermistorLowValue;
		public Byte GetPrintheadThermSensorValue(SlideEvoStatus status) => status.PrintHeadThermistorValue;
		public Byte GetPrintHeadVoltage(SlideEvoStatus status) => status.PrintHeadVoltageValue;
		public Byte GetPrintHeadVoltageHigh(SlideEvoStatus status) => status.PrintHeadVoltageValueHigh;
		public Byte GetPrintHeadVoltageLow(SlideEvoStatus status) => status.PrintHeadVoltageValueLow;
		public SByte GetRibbonBurnAdjustColor2(SlideEvoStatus status) => status.Type2ColorBurnAdjust;
		public SByte GetRibbonBurnAdjustMono2(SlideEvoStatus status) => status.Type2MonoBurnAdjust;
		public UInt16 GetRibbonPanels(SlideEvoStatus status) => status.NumberOfPanelsLeftOnRibbon;
		/// <summary>
		/// The 64-bit ribbon serial is taken straight from the status.
		/// </summary>
		public UInt64 GetRibbonSerial(SlideEvoStatus status) => status.RibbonSerialNumber;
		public Byte GetRibbonType(SlideEvoStatus status) => status.RibbonType;
		public SByte GetTopOfFormOffset(SlideEvoStatus status) => status.LowHeadPressureTofOffset;

		/// <summary>
		/// Each setter wraps its value in one SP command. For example, SetTopOfFormOffset builds
		/// SP10, the low head pressure top-of-form offset that GetTopOfFormOffset reads.
		/// </summary>
		public SlideEvoByteCommand SetBlackHeatLevel(Byte value) => SlideEvoByteCommand.SP12_DriverBlackHeatLevel(value);
		public SlideEvoByteCommand SetColorHeatLevel(Byte value) => SlideEvoByteCommand.SP13_DriverColorHeatLevel(value);
		public SlideEvoByteCommand SetHeadResistance(UInt16 value) => SlideEvoByteCommand.SP01_HeadResistance(value);
		public SlideEvoByteCommand SetHorizontalOffset(SByte value) => SlideEvoByteCommand.SP11_LowHeadPressureHorizontalOffset(value);
		public SlideEvoByteCommand SetRibbonBurnAdjustColor2(SByte value) => SlideEvoByteCommand.SP08_Type2ColorRibbonHeatAdjustment(value);
		public SlideEvoByteCommand SetRibbonBurnAdjustMono2(SByte value) => SlideEvoByteCommand.SP07_Type2MonoRibbonHeatAdjustment(value);
		public SlideEvoByteCommand SetTopOfFormOffset(SByte value) => SlideEvoByteCommand.SP10_LowHeadPressureTofOffset(value);

		/// <summary>
		/// Returns the blue PWM reported in the status.
		/// </summary>
		public Byte GetBluePwm(SlideEvoStatus status) => status.BlueRibbonPwm;

		/// <summary>
		/// Returns the blue sensor value reported in the status.
		/// </summary>
		public Byte GetBlueSensorValue(SlideEvoStatus status) => status.BlueRibbonValue;

		/// <summary>
		/// Returns the value of BLUE_RIBBON_CAL_GAIN (note_26)
		/// 
		/// This variable comes from the SC10 calibration.
		/// Overwrites note_22[0x78].
		/// </summary>
		public Byte GetLed1Calibration(SlideEvoStatus status) => status.RibbonBlueLedCalibration;

		/// <summary>
		/// Returns the value of YELLOW_RIBBON_CAL_GAIN (note_27)
		/// 
		/// This variable comes from the SC10 calibration.
		/// Overwrites note_22[0x7B].
		/// </summary>
		public Byte GetLed2Calibration(SlideEvoStatus status) => status.RibbonYellowLedCalibration;

		/// <summary>
		/// Returns the yellow PWM reported in the status.
		/// </summary>
		public Byte GetYellowPwm(SlideEvoStatus status) => status.YellowRibbonPwm;

		/// <summary>
		/// Returns the yellow sensor value reported in the status.
		/// </summary>
		public Byte GetYellowSensorValue(SlideEvoStatus status) => status.YellowRibbonValue;

		#endregion


		#region ISlideContract

		public SlideEvoByteCommand DoPreloadSlide(Byte notUsed1, Byte notUsed2) => SlideEvoByteCommand.C1A_LoadASlide();
		public SlideEvoByteCommand DoSlideLoadAndEjectCycle() => SlideEvoByteCommand.C0F_DoASlideLoadAndEjectCycle();
		public Byte GetMediaType(SlideEvoStatus status) => status.MediaType;
		public Byte GetOutputFlag(SlideEvoStatus status) => status.OutputFlag;
		/// <summary>
		/// Preload counts as enabled exactly when EnablePreloadMode is set in the control mode.
		/// </summary>
		public Boolean GetPreloadModeEnabled(SlideEvoStatus status) => GetSystemMode(status).HasFlag(SystemModeFlags_SlideEvo.EnablePreloadMode);
		public Byte GetPrintingStatus(SlideEvoStatus status) => status.PrintStatus;
		public Byte GetSlideCartridgeRemovedFlag(SlideEvoStatus status) => status.SlideCartridgeRemovedFlag;
		/// <summary>
		/// Returned as the raw byte array, without conversion to text.
		/// </summary>
		public Byte[] GetSlideCartridgeSerialNumber(SlideEvoStatus status) => status.SlideSerialNumber;
		/// <summary>
		/// The counter is read as 16 bits, but SetSlidesLeft below takes only a byte, so counts
		/// above 255 can be read but not written.
		/// </summary>
		public UInt16 GetSlidesLeft(SlideEvoStatus status) => status.SlidesAvailableCounter;
		public SlideEvoByteCommand SetMediaType(Byte value) => SlideEvoByteCommand.C0B_00SetSlideType(value);
		/// <summary>
		/// Passes the mode from the given status, the preload flag and the requested state to
		/// SetByteEnumFlag, then sends the result as the full mode in SP15. The Byte cast means the
		/// whole mode must fit in one byte.
		/// </summary>
		public SlideEvoByteCommand SetPreloadMode(SlideEvoStatus status, Boolean enabled)
		{
			SystemModeFlags_SlideEvo currModeFlags = GetSystemMode(status);
			SystemModeFlags_SlideEvo newModeFlags = currModeFlags.SetByteEnumFlag(SystemModeFlags_SlideEvo.EnablePreloadMode, enabled);
			return SlideEvoByteCommand.SP15_PrinterControlMode((Byte)newModeFlags);
		}
		public SlideEvoByteCommand SetSlidesLeft(Byte value) => SlideEvoByteCommand.C0B_00SetSlideCount(value);

		#endregion

		#region IPufferContract

		/// <summary>
		/// Inverted: the enum bit is DisableAirBurst, so this returns true when that bit is clear.
		/// </summary>
		public Boolean GetAirBurstFlag(SlideEvoStatus status) => !GetSystemMode(status).HasFlag(SystemModeFlags_SlideEvo.DisableAirBurst);
		public Boolean GetAirBurstOnFirstSlideFlag(SlideEvoStatus status) => GetSystemMode(status).HasFlag(SystemModeFlags_SlideEvo.EnableFirstAttemptAirBurst);
		/// <summary>
		/// The target, current pressure and delay are raw status bytes, with no unit conversion
		/// here.
		/// </summary>
		public Byte GetAirBurstPressureTarget(SlideEvoStatus status) => status.AirBurstPressureTarget;
		public Byte GetCurrentAirPressure(SlideEvoStatus status) => status.CurrentAirPressure;
		/// <summary>
		/// These are the high head pressure offsets, counterparts of the low pressure ones the
		/// ribbon contract returns.
		/// </summary>
		public SByte GetHighPressureHorizontalOffset(SlideEvoStatus status) => status.HighPressureHorizontalOffset;
		public SByte GetHighPressureTopOfFormOffset(SlideEvoStatus status) => status.HighPressureTofOffset;
		public Byte GetPufferDelay(SlideEvoStatus status) => status.PufferDelay;

		/// <summary>
		/// Tells the hardware to turn on the air pump, which will build toward the target pressure
		/// configured with SP17.
		/// </summary>
		/// <remarks>
		/// This function overwrites note_19.
		/// </remarks>
		public SlideEvoByteCommand Pressurize() => SlideEvoByteCommand.C2B_PressurizeAirPump();

		/// <summary>
		/// Tells the hardware to turn on the air valve to release the current air pressure.
		/// </summary>
		/// <remarks>
		/// Overwrites note_18.
		/// </remarks>
		public SlideEvoByteCommand ReleasePressure() => SlideEvoByteCommand.C2A_TurnOnAirValve();

		/// <summary>
		/// Stores the negation of enabled in DisableAirBurst, so enabling air burst means clearing
		/// that bit. Like the other mode setters, it builds on the mode in the given status. If two
		/// mode setters use the same status, each starts from the old mode, and the second command
		/// sent undoes the first change, so read a fresh status between them.
		/// </summary>
		public SlideEvoByteCommand SetAirBurstFlag(SlideEvoStatus status, Boolean enabled)
		{
			var currModeFlags = GetSystemMode(status);
			var newModeFlags = currModeFlags.SetByteEnumFlag(SystemModeFlags_SlideEvo.DisableAirBurst, !enabled);
			return SlideEvoByteCommand.SP15_PrinterControlMode((Byte)newModeFlags);
		}

		/// <summary>
		/// Unlike the air burst setter, this flag is positive: enabled sets
		/// EnableFirstAttemptAirBurst directly.
		/// </summary>
		public SlideEvoByteCommand SetAirBurstOnFirstSlideFlag(SlideEvoStatus status, Boolean enabled)
		{
			var currModeFlags = GetSystemMode(status);
			var newModeFlags = currModeFlags.SetByteEnumFlag(SystemModeFlags_SlideEvo.EnableFirstAttemptAirBurst, enabled);
			return SlideEvoByteCommand.SP15_PrinterControlMode((Byte)newModeFlags);
		}

		/// <summary>
		/// The byte goes into SP17 unchanged, so the target is limited to the 0 to 255 range one
		/// byte holds.
		/// </summary>
		public SlideEvoByteCommand SetAirBurstPressureTarget(Byte value)
		{
			// INPUT == PSIG.  The hardware converts this value to an ADC value.
			return SlideEvoByteCommand.SP17_AirBurstPressureTarget(value);
		}

		/// <summary>
		/// SP19 and SP18 carry the high head pressure offsets as signed bytes, so each value ranges
		/// from -128 to 127.
		/// </summary>
		public SlideEvoByteCommand SetHighPressureHorizontalOffset(SByte value)
		{
			return SlideEvoByteCommand.SP19_HighHeadPressureHorizontalOffset(value);
		}

		public SlideEvoByteCommand SetHighPressureTopOfFormOffset(SByte value)
		{
			return SlideEvoByteCommand.SP18_HighHeadPressureTofOffset(value);
		}

		/// <summary>
		/// The delay byte is sent unchanged in SP16, and GetPufferDelay returns the value as
		/// reported in the status.
		/// </summary>
		public SlideEvoByteCommand SetPufferDelay(Byte value)
		{
			// When the puffer moves to overlap the printhead to overcome some of the
			//   electrostatic clinging, there is a delay implemented after the puffer
			//   reaches its electrostatic eliminator position.
			//
			//   When it is too long, the vacuum manifold pulls the puffer and card back
			//   away from the eliminator.  When it is not long enough, the puffer may not
			//   have enough time to eliminate the static charge.
			//
			return SlideEvoByteCommand.SP16_PufferDelayIn(value);
		}

		#endregion
	}
}
