/*
 * Builds the command objects that configure or operate the LX610 printer/cutter, without sending
 * anything. Most methods turn one value into a SystemPageCommand aimed at a SystemPageAddress, all
 * starting from the shared eight-byte template that begins 0x1B, 0x04; the rest build Hc11Command
 * opcode commands or, for the USB serial number, raw PrinterCommand bytes. Settings that are bits
 * of the system mode byte go through SetSystemModeCommand, which merges the requested bit with the
 * mode read from the status object, so that object must hold the printer's current mode when a
 * flag command is built. Out-of-range numbers are rejected by the OverflowException that Convert
 * throws, and both present offset methods throw for any input.
 */
using System;

using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Printers.LX610Definitions
{
	/// <summary>
	/// This type contains functions that derived types may use to construct command sequences for use
	/// in sending control information to a printer/cutter.
	/// </summary>
	/// <remarks>
	/// This type should contain no visualization logic. It should operate from the values contained within
	/// the <see cref="IStatusLX610"/> object and std::uint16_t operators neither conducting, nor depending upon,
	/// conducting any more IO operations.
	/// </remarks>
	class CommandContractLX610 : IAlignmentCommands, IEdgeScanCommands, ICartridgeCommands, IDeviceInfoCommands, IFlashPageCommands,
		IFrhhCommands, ILabelFeedCommands, ILoopUnwinderCommands, IProductionCommands, IStockFeedCommands, IUsbSerialCommands, IXyCutterCommands
	{
		/// <summary>
		/// This is the default sequence that can be used to construct writes to the system page
		/// </summary>
		/// <remarks>
		/// The command for writing to the system page begins with the 0x1B, 0x04 prefix;
		/// the remaining bytes are left as zero here.
		/// </remarks>
		byte[] SystemPageCommand { get; } = new byte[] { 0x1B, 0x04, 0, 0, 0, 0, 0, 0 };

		/// <summary>
		/// Construct an instance of <see cref="CommandContractLX610"/>
		/// </summary>
		/// <param name="status">Reference to the type managing the current values for the printer screen/cutting</param>
		/// <param name="trace">Reference to the type logging events for traceback</param>
		internal CommandContractLX610(IStatusLX610 status, ITrace trace)
		{
			// The status object is held by reference, and its SystemMode is read each time a flag
			// command is built, so later changes to it show up in later commands.
			BackingStatus = status;
			Trace = trace;
		}

		/// <summary>
		/// Reference to the type that the newly constructed type can use to determine values
		/// that are not being explicitly specifed for new commands (allows incremental command sequences)
		/// </summary>
		IStatusLX610 BackingStatus { get; }

		/// <summary>
		/// Reference to the type where we send debug events that occur during operation
		/// </summary>
		ITrace Trace { get; }

		/// <summary>
		/// Constructs a PrinterCommand from a Flag to be set and that Flag must be enabled
		/// </summary>
		/// <param name="flag">The flag to either set or clear to true</param>
		/// <param name="enable">Whether to enable or disable the feature on the cutter</param>
		/// <returns></returns>
		IPrinterCommand SetSystemModeCommand(SystemModeFlagsLX610 flag, bool enable, SystemModeFlagsLX610 currentMode)
		{
			// The mode is cast to byte, so only the low eight bits of the combined flags reach the
			// printer.
			byte sysModeValue;
			if (enable)
			{
				// OR sets the requested bit and keeps the others, e.g. current 0b0101 with flag
				// 0b0010 gives 0b0111.
				sysModeValue = (byte)(currentMode | flag);
			}
			else
			{
				// ~flag inverts every bit of the flag, so AND clears only that bit, e.g. current
				// 0b0111 with flag 0b0010 gives 0b0101.
				sysModeValue = (byte)(currentMode & ~flag);
			}

			// The whole mode byte is written, so any bit that is out of date in currentMode is
			// written back out of date.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.SystemMode, sysModeValue);
		}

		IPrinterCommand IAlignmentCommands.CutterOffset(int cutterOffset)
		{
			// Convert.ToSByte throws OverflowException outside -128..127 (200, for example)
			// instead of wrapping, and the sbyte type picks the SystemPageCommand constructor
			// overload.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.UserCutterOffset, Convert.ToSByte(cutterOffset));
		}

		IPrinterCommand IAlignmentCommands.FactoryCutterOffset(int cutterOffset)
		{
			// The factory value is an Int16, so -32768..32767 is accepted where the user offset
			// above allows only an sbyte.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.FactoryCutterOffset, Convert.ToInt16(cutterOffset));
		}

		IPrinterCommand IAlignmentCommands.FactoryHorizontalOffset(int horizontalOffset)
		{
			// Convert.ToUInt16 rejects negative input, so -1 throws OverflowException.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.FactoryHorizontalOffset, Convert.ToUInt16(horizontalOffset));
		}

		IPrinterCommand IAlignmentCommands.FactoryPresentOffset(int presentOffset)
		{
			// Throws whatever the argument is, so code calling through IAlignmentCommands must not
			// use this on the LX610 or must catch the exception.
			throw new InvalidOperationException("LX610 does not support present offset modification.");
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
			// Like FactoryPresentOffset, this builds nothing and always throws.
			throw new InvalidOperationException("LX610 does not support present offset modification");
		}

		IPrinterCommand IAlignmentCommands.TopOfFormOffset(int topOfFormOffset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.TopOfFormOffset, Convert.ToSByte(topOfFormOffset));
		}

		IPrinterCommand IEdgeScanCommands.HorizontalScanEnabled(bool enabled)
		{
			// Convert.ToByte(bool) gives 1 for true and 0 for false.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.HorizontalScanEnabled, Convert.ToByte(enabled));
		}

		IPrinterCommand IEdgeScanCommands.HorizontalScanSkipCount(int count)
		{
			// Counts below 0 or above 255 throw OverflowException.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.HorizontalScanDistance, Convert.ToByte(count));
		}

		IPrinterCommand ICartridgeCommands.MaintenanceSpitsFrequency(byte secondFrequency)
		{
			// The value is already a byte, so any value from 0 to 255 passes with no check.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.SpitFrequency, secondFrequency);
		}

		IPrinterCommand ICartridgeCommands.MaintenanceWipesFrequency(int pageFrequency)
		{
			// Set the number of pages printed between Maintenance Head Wipes (32 => Off)
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.WipeFrequency, Convert.ToByte(pageFrequency));
		}

		IPrinterCommand ICartridgeCommands.PenCapTimeout(int secondTimeout)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PenCapTimeout, Convert.ToInt16(secondTimeout));
		}

		IPrinterCommand ICartridgeCommands.SuppressAlignment(bool suppress)
		{
			// Suppression is one bit of the system mode byte, so it is merged with the current
			// mode rather than written at its own address.
			return SetSystemModeCommand(SystemModeFlagsLX610.SuppressAlignmentNeededFlag, suppress, BackingStatus.SystemMode);
		}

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
			// BitConverter returns bytes in host order; on a little-endian host index 1 is the
			// high byte, so 0x1234 is sent as 0x12 and then 0x34.
			var cartridgeInBytes = BitConverter.GetBytes(oemCartridge);

			return Hc11Command.FourBytes((byte)HC11.WriteSystemModelOem, modelNumber, OEM, cartridgeInBytes[1], cartridgeInBytes[0]);
		}

		IPrinterCommand IFlashPageCommands.GetFlashPageData()
		{
			return Hc11Command.OneByte((byte)HC11.ReadFlashPage, 2);
		}

		IPrinterCommand IFlashPageCommands.SendFlashPageData(FlashPageDataBlock data)
		{
			// The write uses the same one-byte command shape as GetFlashPageData, and
			// FlashPageDataCommand pairs that header with the data block.
			var cmd = Hc11Command.OneByte((byte)HC11.WriteFlashPageReqResp, 2);
			return new FlashPageDataCommand(cmd, data);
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
			// Convert.ToByte converts the enum's underlying value and throws if it falls outside
			// 0..255.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.TopOfFormMode, Convert.ToByte(mode));
		}

		IPrinterCommand ILoopUnwinderCommands.SetEnableLoopCreation(bool enabled)
		{
			return SetSystemModeCommand(SystemModeFlagsLX610.FeedPrintLength, enabled, BackingStatus.SystemMode);
		}

		IPrinterCommand IProductionCommands.CarrierMechanismTestCommand()
		{
			return Hc11Command.NoValue((byte)HC11.CarriageMechanismTest);
		}

		IPrinterCommand IProductionCommands.ClearChangeCountsCommand()
		{
			return Hc11Command.FourBytes((byte)HC11.Wipe, 0xAA, 0xBB, 0xCC, 0xDD);
		}

		IPrinterCommand IProductionCommands.FeedMechanismTestCommand()
		{
			return Hc11Command.NoValue((byte)HC11.FeedMechanismTest);
		}

		IPrinterCommand IStockFeedCommands.DoFeedMovement(Int32 dpiDistance, FeedDirection direction)
		{
			// Only Reverse gives 0x80; Forward and any other value, including one not defined in
			// the enum, give 0x00.
			var feedDirection = (byte)(direction == FeedDirection.Reverse ? 0x80 : 0x00);

			var distBytes = Utilities.ByteUtilities.GetTwoByteSequence(dpiDistance);

			// The four data bytes are the direction, the fixed 0x14, then the two distance bytes
			// in the order GetTwoByteSequence returns them.
			return Hc11Command.FourBytes(0x25, feedDirection, 0x14, distBytes[0], distBytes[1]);
		}

		IPrinterCommand IStockFeedCommands.PaperOutCalibrationCommand()
		{
			return Hc11Command.NoValue(0x19);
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
			// A plain cast does not throw in the default unchecked context, so an underlying value
			// above 255 keeps only its low byte, unlike the Convert calls around it.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PresentMode, (byte)mode);
		}

		IPrinterCommand IStockFeedCommands.SetPresentOnCountCommand(int numLabels)
		{
			// Convert.ToByte limits the label count to 0..255.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PresentCountOn, Convert.ToByte(numLabels));
		}

		IPrinterCommand IStockFeedCommands.SetPresentTimerCommand(int seconds)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PresentTimeout, Convert.ToByte(seconds));
		}

		IPrinterCommand IStockFeedCommands.SetPrintSpeedCommand(int speed)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.PrintSpeed, Convert.ToByte(speed));
		}

		IPrinterCommand IStockFeedCommands.SetReverseSpeedCommand(int speed)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.ReverseSpeed, Convert.ToByte(speed));
		}

		IPrinterCommand IStockFeedCommands.SetRollFeedSpeedCommand(int speed)
		{
			// Setting Address 38h allows the roll feed speed to be changed. Set speed from 1 (*mm/s=.strip*) to 6 (*mm/s=.strip*) as published on the packing label.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.RollFeedSpeed, Convert.ToByte(speed));
		}

		IPrinterCommand IStockFeedCommands.ToggleCutterCommand()
		{
			return Hc11Command.NoValue((byte)HC11.CutterCycle);
		}

		IPrinterCommand IUsbSerialCommands.SetUsbSerialNumber(string value)
		{
			// A null string throws NullReferenceException here, before the length check can give
			// its message.
			if (value.Length != 3)
				throw new ArgumentException("Can only be 3 digit string");
			// Each char is cast to byte, keeping the low eight bits of its UTF-16 value, so "123"
			// becomes 0x31, 0x32, 0x33; the two zero bytes pad the command to eight bytes, the
			// same length as the system page template.
			return new PrinterCommand(new byte[] { 0x1b, 0x04, 0x0c, (byte)value[0], (byte)value[1], (byte)value[2], 0x00, 0x00 }, true);
		}

		IPrinterCommand IXyCutterCommands.KnifeDownCalibrationCommand()
		{
			// [1bh][04h][2Eh][AAh][00h][00h][00h][1Ch]
			return Hc11Command.FourBytes((byte)HC11.KnifeDownCalibration, 0xaa, 0, 0, 0);
		}

		IPrinterCommand IXyCutterCommands.SetAbortCutOnCoverOpenCommand(bool value)
		{
			// Abort-on-cover-open is another system mode bit, so it relies on
			// BackingStatus.SystemMode being current.
			return SetSystemModeCommand(SystemModeFlagsLX610.AbortCutOnCoverOpen, value, BackingStatus.SystemMode);
		}

		IPrinterCommand IXyCutterCommands.SetCuttingPressureCommand(byte pressure)
		{
			// Pressure arrives as a byte and is passed unchanged, with no range check.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.CuttingPressure, pressure);
		}

		IPrinterCommand IXyCutterCommands.SetFactoryCutterOffset(UInt16 v)
		{
			// The address is written as a literal byte, and the ushort parameter already limits
			// the value to 0..65535, so no Convert check is needed.
			return new SystemPageCommand(SystemPageCommand, (byte)7, v);
		}

		IPrinterCommand IXyCutterCommands.SetFactoryHorizontalOffset(UInt16 v)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)3, v);
		}

		IPrinterCommand IXyCutterCommands.SetForwardPressureOffsetCommand(SByte pressure)
		{
			// The sbyte parameter limits the offset to -128..127, so it is passed with no further
			// check.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.ForwardPressureOffset, pressure);
		}

		IPrinterCommand IXyCutterCommands.SetHpglHorizontalOffsetCommand(SByte offset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.HpglHorizontalOffset, offset);
		}

		IPrinterCommand IXyCutterCommands.SetHpglVerticalOffsetCommand(SByte offset)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.HpglVerticalOffset, offset);
		}

		IPrinterCommand IXyCutterCommands.SetLeftToRightPressureOffsetCommand(SByte pressure)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.LeftToRightPressureOffset, pressure);
		}

		IPrinterCommand IXyCutterCommands.SetReversePressureOffsetCommand(SByte pressure)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.ReversePressureOffset, pressure);
		}

		IPrinterCommand IXyCutterCommands.SetRightToLeftPressureOffsetCommand(SByte pressure)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.RightToLeftPressureOffset, pressure);
		}

		IPrinterCommand IXyCutterCommands.SetSideCutEnabledCommand(bool value)
		{
			return SetSystemModeCommand(SystemModeFlagsLX610.SideCutEnabled, value, BackingStatus.SystemMode);
		}

		IPrinterCommand IXyCutterCommands.SetUserCutterOffset(SByte v)
		{
			// Like SetFactoryCutterOffset, this uses a literal address, here with a signed
			// one-byte value.
			return new SystemPageCommand(SystemPageCommand, (byte)16, v);
		}

		IPrinterCommand IXyCutterCommands.SetUserCuttingPressure(SByte offset)
		{
			// The bounds are inclusive: 32 and -32 pass, while 33 or -33 throw ArgumentException
			// before any command is built.
			if (offset > 0x20 || offset < -0x20)
				throw new ArgumentException("User Cutting Pressure Offset must be between +- 32");

			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.UserCuttingPressure, offset);
		}

		IPrinterCommand IXyCutterCommands.SetUserHorizontalOffset(SByte v)
		{
			// The sbyte value goes straight to the user horizontal offset address; unlike
			// SetUserCuttingPressure, no narrower range is enforced.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.UserHorizontalOffset, v);
		}

		IPrinterCommand IXyCutterCommands.SetUserXyCutAdjustFactorCommand(SByte value)
		{
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.UserXyCuttingAdjustmentFactor, value);
		}

		IPrinterCommand IXyCutterCommands.SetXyCuttingAdjustmentFactorCommand(SByte offset)
		{
			// The factory adjustment factor and the user factor above go to separate addresses,
			// and both take any sbyte.
			return new SystemPageCommand(SystemPageCommand, (byte)SystemPageAddress.XyCuttingAdjustmentFactor, offset);
		}
	}
}
