using System;

using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Printers.LX600Definitions
{
	/// <summary>
	/// This type contains functions that derived types may use to construct command sequences for use
	/// in sending control information to a printer/cutter.
	/// </summary>
	/// <remarks>
	/// This type should contain no visualization logic. It should operate from the values contained within
	/// the <see cref="StatusLX600"/> object and std::uint16_t operators neither conducting, nor depending upon,
	/// conducting any more IO operations.
	/// </remarks>
	internal class CommandContractLX600 :
		IAlignmentCommands, IEdgeScanCommands, ICartridgeCommands, IDeviceInfoCommands, IFlashPageCommands,
		IFrhhCommands, ILabelFeedCommands, ILoopUnwinderCommands, IProductionCommands, IStockFeedCommands,
		IUsbSerialCommands

	{

		/// <summary>
		/// This is the default sequence that can be used to construct writes to the system page
		/// </summary>
		/// <remarks>
		/// The command for writing to the system page begins with the 0x1B, 0x04 prefix;
		/// the remaining bytes are left as zero here.
		/// </remarks>
		byte[] SystemPageCommand { get; } = { 0x1B, 0x04, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		/// <summary>
		/// Construct an instance of <see cref="CommandContractLX600"/>
		/// </summary>
		/// <param name="status">Reference to the type managing the current values for the printer screen/cutting</param>
		/// <param name="trace">Reference to the type logging events for traceback</param>
		public CommandContractLX600(IStatusLX600 status, ITrace trace)
		{
			BackingStatus = status;
			Trace = trace;
		}

		/// <summary>
		/// Reference to the type that the newly constructed type can use to determine values
		/// that are not being explicitly specified for new commands (allows incremental command sequences)
		/// </summary>
		IStatusLX600 BackingStatus { get; }

		/// <summary>
		/// Reference to the type where we send debug events that occur during operation
		/// </summary>
		ITrace Trace { get; }

		IPrinterCommand IDeviceInfoCommands.ResetFactoryDefaultCommand()
		{
			return Hc11Command.NoValue((byte)HC11.ResetSystemPage);
		}

		IPrinterCommand IDeviceInfoCommands.SetFactoryDefaultCommand()
		{
			return Hc11Command.NoValue((byte)HC11.SetSystemPageFactoryDefault);
		}

		IPrinterCommand IDeviceInfoCommands.SystemModelOemCommand(byte modelNumber, byte OEM, short oemCartridge)
		{
			var msByte = (byte)(oemCartridge >> 8);
			var lsByte = (byte)(oemCartridge);

			return Hc11Command.FourBytes((byte)HC11.WriteSystemModelOem, modelNumber, OEM, msByte, lsByte);
		}

		IPrinterCommand IFlashPageCommands.GetFlashPageData()
		{
			return Hc11Command.OneByte((byte)HC11.ReadFlashPage, 2);
		}

		IPrinterCommand IFlashPageCommands.SendFlashPageData(FlashPageDataBlock data)
		{
			return new FlashPageDataCommand(Hc11Command.OneByte((byte)HC11.WriteFlashPageReqResp, 2), data);
		}

		IPrinterCommand IUsbSerialCommands.SetUsbSerialNumber(string value)
		{
			if (value.Length != 3)
				throw new ArgumentException("Can only be 3 digit string");

			return new PrinterCommand(new byte[] { 0x1b, 0x04, 0x0c,
				(byte)value[0], (byte)value[1], (byte)value[2], 0x00, 0x00 }, true);
		}

		IPrinterCommand IEdgeScanCommands.HorizontalScanEnabled(bool enabled)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.HorizontalScanEnabled, Convert.ToByte(enabled));
		}

		IPrinterCommand IEdgeScanCommands.HorizontalScanSkipCount(int count)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.HorizontalScanDistance, Convert.ToByte(count));
		}

		IPrinterCommand IAlignmentCommands.CutterOffset(int cutterOffset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.UserCutterOffset, Convert.ToSByte(cutterOffset));
		}

		IPrinterCommand IAlignmentCommands.FactoryCutterOffset(int cutterOffset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.FactoryCutterOffset, Convert.ToInt16(cutterOffset));
		}

		IPrinterCommand IAlignmentCommands.FactoryHorizontalOffset(int horizontalOffset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.FactoryHorizontalOffset, Convert.ToUInt16(horizontalOffset));
		}

		IPrinterCommand IAlignmentCommands.FactoryPresentOffset(int presentOffset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.FactoryPresentOffset, Convert.ToUInt16(presentOffset));
		}

		IPrinterCommand IAlignmentCommands.FactoryTopOfFormOffset(int topOfFormOffset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.FactoryTopOfFormOffset, Convert.ToUInt16(topOfFormOffset));
		}

		IPrinterCommand IAlignmentCommands.HorizontalOffset(int horizontalOffset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.HorizontalOffset, Convert.ToSByte(horizontalOffset));
		}

		IPrinterCommand IAlignmentCommands.PresentOffset(int presentOffset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PresentOffset, Convert.ToSByte(presentOffset));
		}

		IPrinterCommand IAlignmentCommands.TopOfFormOffset(int topOfFormOffset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.TopOfFormOffset, Convert.ToSByte(topOfFormOffset));
		}

		IPrinterCommand IFrhhCommands.SetHorizontalFrhhCommand(int value)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.HorizontalFrhhOffset, Convert.ToSByte(value));
		}

		IPrinterCommand IFrhhCommands.SetVerticalFrhhCommand(int value)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.VerticalFrhhOffset, Convert.ToSByte(value));
		}

		IPrinterCommand ILabelFeedCommands.TopOfFormCommand(TopOfFormSensorMode mode)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.TopOfFormMode, Convert.ToByte(mode));
		}

		IPrinterCommand ILoopUnwinderCommands.SetEnableLoopCreation(bool enabled)
		{
			return SetSystemModeCommand(SystemModeFlagsLX600.FeedPrintLength, enabled, BackingStatus.SystemModeLX600);
		}

		IPrinterCommand ICartridgeCommands.MaintenanceSpitsFrequency(byte secondFrequency)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.SpitFrequency, secondFrequency);
		}

		IPrinterCommand ICartridgeCommands.MaintenanceWipesFrequency(Int32 pageFrequency)
		{
			// Set the number of pages printed between Maintenance Head Wipes (32 => Off)
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.WipeFrequency, Convert.ToByte(pageFrequency));
		}

		IPrinterCommand ICartridgeCommands.PenCapTimeout(Int32 secondTimeout)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PenCapTimeout, Convert.ToInt16(secondTimeout));
		}

		IPrinterCommand ICartridgeCommands.SuppressAlignment(Boolean suppress)
		{
			return SetSystemModeCommand(SystemModeFlagsLX600.SuppressAlignmentNeededFlag, suppress, BackingStatus.SystemModeLX600);
		}

		/// <summary>
		/// Constructs a PrinterCommand from a Flag to be set and that Flag must be enabled
		/// </summary>
		/// <param name="flag">The flag to either set or clear to true</param>
		/// <param name="enable">Whether to enable or disable the feature on the cutter</param>
		/// <returns></returns>
		IPrinterCommand SetSystemModeCommand(SystemModeFlagsLX600 flag, bool enable, SystemModeFlagsLX600 currentMode)
		{
			byte sysModeValue;
			if (enable)
				sysModeValue = (byte)(currentMode | flag);
			else
				sysModeValue = (byte)(currentMode & ~(flag));

			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.SystemMode, sysModeValue);
		}

		IPrinterCommand IProductionCommands.CarrierMechanismTestCommand()
		{
			return Hc11Command.NoValue((byte)HC11.CarriageMechanismTest);
		}

		IPrinterCommand IProductionCommands.ClearChangeCountsCommand()
		{
			// [1bh][04h][14h][AAh][BBh][CCh][DDh][B7h]
			return Hc11Command.FourBytes((byte)HC11.Wipe, 0xAA, 0xBB, 0xCC, 0xDD);
		}

		IPrinterCommand IProductionCommands.FeedMechanismTestCommand()
		{
			return Hc11Command.NoValue((byte)HC11.FeedMechanismTest);
		}

		IPrinterCommand IStockFeedCommands.DoFeedMovement(Int32 dpiDistance, FeedDirection direction)
		{
			byte feedDirection;
			switch (direction)
			{
				case FeedDirection.Reverse:
					feedDirection = 0x80;
					break;
				default:
				case FeedDirection.Forward:
					feedDirection = 0x00;
					break;
			}

			var distBytes = ByteUtilities.GetTwoByteSequence(dpiDistance);

			return Hc11Command.FourBytes((byte)HC11.FeedMovement, feedDirection, 0x14, distBytes[0], distBytes[1]);
		}

		IPrinterCommand IStockFeedCommands.PaperOutCalibrationCommand()
		{
			return Hc11Command.NoValue((byte)HC11.PaperOutCalibration);
		}

		IPrinterCommand IStockFeedCommands.SetFeedSpeedCommand(int speed)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.FeedSpeed, Convert.ToByte(speed));
		}

		IPrinterCommand IStockFeedCommands.SetMaxSearchLengthCommand(int length)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.MaxSearchLength, Convert.ToByte(length));
		}

		IPrinterCommand IStockFeedCommands.SetPresentModeCommand(StockPresentMode mode)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PresentMode, (byte)mode);
		}

		IPrinterCommand IStockFeedCommands.SetPresentOnCountCommand(Int32 numLabels)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PresentCountOn, Convert.ToByte(numLabels));
		}

		IPrinterCommand IStockFeedCommands.SetPresentTimerCommand(Int32 seconds)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PresentTimeout, Convert.ToByte(seconds));
		}

		IPrinterCommand IStockFeedCommands.SetPrintSpeedCommand(Int32 speed)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PrintSpeed, Convert.ToByte(speed));
		}

		IPrinterCommand IStockFeedCommands.SetReverseSpeedCommand(Int32 speed)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.ReverseSpeed, Convert.ToByte(speed));
		}

		IPrinterCommand IStockFeedCommands.SetRollFeedSpeedCommand(Int32 speed)
		{
			// Setting Address 38h allows the roll feed speed to be changed. Set speed from 1 (*mm/s=.strip*) to 6 (*mm/s=.strip*) as published on the packing label.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.RollFeedSpeed, Convert.ToByte(speed));
		}

		IPrinterCommand IStockFeedCommands.ToggleCutterCommand()
		{
			return Hc11Command.NoValue((byte)HC11.CutterCycle);
		}
	}
}
