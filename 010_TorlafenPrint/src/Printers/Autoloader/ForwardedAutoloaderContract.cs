/*
 * Maps the forwarded autoloader's status record and command set onto the core, error, autoloader,
 * factory-defaults and managed contracts. Most members either read one field of
 * ForwardedAutoloaderStatus or return one AutoloaderByteCommand factory result, and they keep no
 * state. ParseStatus is the one place with logic: it turns the status record into a SystemStatus
 * for the managed interface. ForwardedAutoloader passes one instance of this contract to each
 * module it builds.
 */
namespace Torlafen.Print.Printers.Autoloader
{
	using System.Diagnostics.Contracts;

	using global::Torlafen.Print.Modules;
	using global::Torlafen.Print.Modules.Autoloader;
	using global::Torlafen.Print.Modules.Errors;
	using global::Torlafen.Print.PrinterDefinitions.Autoloader;

	public class ForwardedAutoloaderContract :
		ICoreContract<ForwardedAutoloaderStatus>,
		IErrorContract<ForwardedAutoloaderStatus, ErrorFlags_Autoloader>,
		IAutoloaderContract<ForwardedAutoloaderStatus, AutoloaderByteCommand>,
		IFactoryDefaultsContract<AutoloaderByteCommand>,
		IManagedContract<ForwardedAutoloaderStatus>
	{
		/// <summary>
		/// The forwarded autoloader reports no power-up button.
		/// </summary>
		public bool HasPowerupButton => false;

		/// <summary>
		/// The checks run in order: offline first, then power-up, then the state character. For
		/// example, state 'B' with PGA 3 and RobotStatus 0x81 gives Busy. The same input with
		/// RobotStatus 0x01 gives PowerUpCycle.
		/// </summary>
		public SystemStatus ParseStatus(ForwardedAutoloaderStatus status)
		{
			char state = status.AutoLoaderSystemState;

			if (state == 'X')
			{
				return SystemStatus.Offline;
			}

			// A PGA version of zero, or RobotStatus with bit 0x80 clear, counts as still powering
			// up, whatever the state character is other than 'X'.
			if (status.RobotPgaVersion == 0 ||
				(status.RobotStatus & 0x80) == 0)
			{
				return SystemStatus.PowerUpCycle;
			}

			// Upper- and lower-case 'P' both mean Paused. Any character not listed maps to
			// Unknown.
			switch (state)
			{
				case 'X':
					return SystemStatus.Offline;
				case 'B':
					return SystemStatus.Busy;
				case 'P':
				case 'p':
					return SystemStatus.Paused;
				case 'I':
					return SystemStatus.Idle;
				default:
					return SystemStatus.Unknown;
			}
		}

		public char SystemState(ForwardedAutoloaderStatus status) => status.AutoLoaderSystemState;

		public AutoloaderByteCommand ResetFactoryDefaultCommand() => AutoloaderByteCommand.C15_RestoreFactoryDefaults();

		public AutoloaderByteCommand SetFactoryDefaultCommand() => AutoloaderByteCommand.C16_SaveFactoryDefaults();

		/// <summary>
		/// The cast does no range check. Any int is accepted, and bits with no named
		/// ErrorFlags_Autoloader member remain in the result.
		/// </summary>
		public ErrorFlags_Autoloader CastErrors(int errorFlags) => (ErrorFlags_Autoloader)errorFlags;

		/// <summary>
		/// This returns the same RobotErrors array as RobotErrors below.
		/// </summary>
		public byte[] ErrorBytes(ForwardedAutoloaderStatus status) => status.RobotErrors;

		/// <summary>
		/// The HC11 checksum and version data come from the robot firmware fields of the status
		/// record.
		/// </summary>
		public char[] Hc11Checksum(ForwardedAutoloaderStatus status) => status.RobotChecksumOfFirmware;

		public char[] Hc11VersionNumberAndDate(ForwardedAutoloaderStatus status) => status.RobotVersionNumberAndDate;

		public byte PgaVersion(ForwardedAutoloaderStatus status) => status.RobotPgaVersion;

		public byte RobotArmStatus(ForwardedAutoloaderStatus status) => status.RobotArmStatus;

		public byte RobotBin1Count(ForwardedAutoloaderStatus status) => status.NumberOfCassettesInBin1;

		public byte RobotBin1StringNo(ForwardedAutoloaderStatus status) => status.BinIdStringPosition1;

		public byte RobotBin2Count(ForwardedAutoloaderStatus status) => status.NumberOfCassettesInBin2;

		public byte RobotBin2StringNo(ForwardedAutoloaderStatus status) => status.BinIdStringPosition2;

		public byte RobotBin3Count(ForwardedAutoloaderStatus status) => status.NumberOfCassettesInBin3;

		public byte RobotBin3StringNo(ForwardedAutoloaderStatus status) => status.BinIdStringPosition3;

		public byte RobotBin4Count(ForwardedAutoloaderStatus status) => status.NumberOfCassettesInBin4;

		public byte RobotBin4StringNo(ForwardedAutoloaderStatus status) => status.BinIdStringPosition4;

		public char[] RobotDisplayVersion(ForwardedAutoloaderStatus status) => status.DisplayVersion;

		public byte[] RobotErrors(ForwardedAutoloaderStatus status) => status.RobotErrors;

		public char[] RobotFlipperVersion(ForwardedAutoloaderStatus status) => status.RobotFlipperVersion;

		/// <summary>
		/// This returns the AutoLoaderSystemState character, the same value as SystemState. It does
		/// not return the RobotStatus byte that ParseStatus masks.
		/// </summary>
		public char RobotStatus(ForwardedAutoloaderStatus status) => status.AutoLoaderSystemState;

		/// <summary>
		/// The four bin bytes are passed in order, bin1 through bin4, to the C09 bin-string
		/// command.
		/// </summary>
		public AutoloaderByteCommand SetHopperTypes(byte bin1, byte bin2, byte bin3, byte bin4) =>
			AutoloaderByteCommand.C09_SetBinString(bin1, bin2, bin3, bin4);

		public AutoloaderByteCommand BinCalibration() => AutoloaderByteCommand.C23_DoBinCalibrationCheck();

		public AutoloaderByteCommand BinEmptyCalibration() => AutoloaderByteCommand.C1e_ForceBinEmptyCalibration();

		/// <summary>
		/// The offset getters each return a signed byte read straight from the status record, so
		/// every value lies from -128 to 127. GetFlipper94Offset reads the Flipper95Offset field.
		/// </summary>
		public sbyte GetFlipper90Offset(ForwardedAutoloaderStatus status) => status.Flipper90Offset;

		public sbyte GetFlipper94Offset(ForwardedAutoloaderStatus status) => status.Flipper95Offset;

		public sbyte GetFlipperHomeOffset(ForwardedAutoloaderStatus status) => status.FlipperPositionOffset;

		public sbyte GetHopper1Center(ForwardedAutoloaderStatus status) => status.Bin1UpperCenter;

		public sbyte GetHopper1Offset(ForwardedAutoloaderStatus status) => status.Bin1SwingPositionOffset;

		public sbyte GetHopper1Skew(ForwardedAutoloaderStatus status) => status.Bin1Skew;

		public sbyte GetHopper2Center(ForwardedAutoloaderStatus status) => status.Bin2UpperCenter;

		public sbyte GetHopper2Offset(ForwardedAutoloaderStatus status) => status.Bin2SwingPositionOffset;

		public sbyte GetHopper2Skew(ForwardedAutoloaderStatus status) => status.Bin2Skew;

		public sbyte GetHopper3Center(ForwardedAutoloaderStatus status) => status.Bin3UpperCenter;

		public sbyte GetHopper3Offset(ForwardedAutoloaderStatus status) => status.Bin3SwingPositionOffset;

		public sbyte GetHopper3Skew(ForwardedAutoloaderStatus status) => status.Bin3Skew;

		public sbyte GetHopper4Center(ForwardedAutoloaderStatus status) => status.Bin4UpperCenter;

		public sbyte GetHopper4Offset(ForwardedAutoloaderStatus status) => status.Bin4SwingPositionOffset;

		public sbyte GetHopper4Skew(ForwardedAutoloaderStatus status) => status.Bin4Skew;

		public sbyte GetPrinterSwingOffset(ForwardedAutoloaderStatus status) => status.PrinterSwingPositionOffset;

		public sbyte GetSwingHomeOffset(ForwardedAutoloaderStatus status) => status.SwingHomePositionOffset;

		/// <summary>
		/// The move code goes straight to command C00. This contract does not check it.
		/// </summary>
		public AutoloaderByteCommand PerformRobotMovement(byte moveCode) =>
			AutoloaderByteCommand.C00_RobotMoveCommands(moveCode);

		public uint RobotTotalPicks(ForwardedAutoloaderStatus status) => status.RobotTotalPicks;

		/// <summary>
		/// RotateFlipper uses the C0C toggle form. RotateFlipperTo uses the C0C form that targets a
		/// given position byte.
		/// </summary>
		public AutoloaderByteCommand RotateFlipper() => AutoloaderByteCommand.C0C_ToggleFlipperPosition();

		public AutoloaderByteCommand RotateFlipperTo(byte flipperPosition) =>
			AutoloaderByteCommand.C0C_MoveToFlipperPosition(flipperPosition);

		/// <summary>
		/// Each offset setter wraps its signed value in one SP command, for example SP15 for the
		/// flipper 90 offset. SetFlipper94Offset builds the SP16 Flipper95 command.
		/// </summary>
		public AutoloaderByteCommand SetFlipper90Offset(sbyte value) =>
			AutoloaderByteCommand.SP15_Flipper90PositionOffset(value);

		public AutoloaderByteCommand SetFlipper94Offset(sbyte value) =>
			AutoloaderByteCommand.SP16_Flipper95PositionOffset(value);

		public AutoloaderByteCommand SetFlipperHomeOffset(sbyte value) =>
			AutoloaderByteCommand.SP00_FlipperHomePositionOffset(value);

		public AutoloaderByteCommand SetHopper1Offset(sbyte value) =>
			AutoloaderByteCommand.SP03_Bin1SwingPositionOffset(value);

		public AutoloaderByteCommand SetHopper2Offset(sbyte value) =>
			AutoloaderByteCommand.SP04_Bin2SwingPositionOffset(value);

		public AutoloaderByteCommand SetHopper3Offset(sbyte value) =>
			AutoloaderByteCommand.SP05_Bin3SwingPositionOffset(value);

		public AutoloaderByteCommand SetHopper4Offset(sbyte value) =>
			AutoloaderByteCommand.SP06_Bin4SwingPositionOffset(value);

		public AutoloaderByteCommand SetPrinterSwingOffset(sbyte value) =>
			AutoloaderByteCommand.SP02_PrinterSwingPositionOffset(value);

		public AutoloaderByteCommand SetSwingHomeOffset(sbyte value) =>
			AutoloaderByteCommand.SP01_SwingHomePositionOffset(value);

		/// <summary>
		/// This builds command C03 for the solenoid test.
		/// </summary>
		public AutoloaderByteCommand SolenoidOnTest() => AutoloaderByteCommand.C03_SolenoidOnTest();
	}
}
