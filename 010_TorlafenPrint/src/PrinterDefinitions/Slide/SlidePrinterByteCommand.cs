/*
 * Builds the raw byte packets for slide printer commands, each held as an immutable ByteSequence
 * that can only come from the static factories. Each C-command starts with 0x1B, 0x04 and a
 * command code, followed by four parameter bytes and an additive checksum byte. The SP methods
 * pass a setting offset and value through SystemPageBuilder into C00_SetSystemSetupVariables, so
 * every system-page setting goes out as a C00 packet.
 */
using System.Linq;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.Slide
{
	public class SlidePrinterByteCommand : IPrinterCommand
	{
		private SlidePrinterByteCommand(ByteSequence bytes) => Bytes = bytes;

		public ByteSequence Bytes { get; }

		/// <summary>
		/// The packet has a fixed size. Four header bytes plus ribbonType and overallHeat make six,
		/// and four more give ten. PadTo(23) then adds thirteen zero bytes, and ConcatChecksum
		/// appends the sum of those 23 bytes modulo 256 as the 24th byte.
		/// </summary>
		public static SlidePrinterByteCommand A51_16_PreloadSlide(byte ribbonType, byte overallHeat, byte month, byte day, byte year)
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x51, 0x16, 0x01)
				.Append(ribbonType, overallHeat)
				// X command packet version, mechanical version, ribbon, 
				.Append(0x00, month, day, year)
				// M, D, Y
				.PadTo(23).ConcatChecksum());

		/// <summary>
		/// C00 sends its four parameters unchanged. The SP methods fill o with the setting offset,
		/// n with the value's byte count, and b1 and b2 with the value. For SP00_PrintSpeed(5) the
		/// packet is 1B 04 00 00 01 05 00, and the checksum is 27+4+0+0+1+5+0 = 37, or 0x25.
		/// </summary>
		public static SlidePrinterByteCommand C00_SetSystemSetupVariables(byte o, byte n, byte b1, byte b2)
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x00, o, n, b1, b2).ConcatChecksum());
		/// <summary>
		/// Commands without parameters differ only in the code byte, so their checksum is 0x1B +
		/// 0x04 + code. For C05 that is 27+4+5 = 36, or 0x24.
		/// </summary>
		public static SlidePrinterByteCommand C05_ResetSystem()
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x05, 0x00, 0x00, 0x00, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C07_FirmwareUpdate()
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x07, 0x00, 0x00, 0x00, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C0A_ToggleHeadLifter()
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x0a, 0x00, 0x00, 0x00, 0x00).ConcatChecksum());
		/// <summary>
		/// C0B_00 and C0B_01 differ in the fourth byte (0x00 or 0x01) and in where b lands, the
		/// fifth or the sixth byte.
		/// </summary>
		public static SlidePrinterByteCommand C0B_00_SetSlideType(byte b)
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x0b, 0x00, b, 0x00, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C0B_01_SetSlideCount(byte b)
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x0b, 0x01, 0x00, b, 0x00).ConcatChecksum());
		/// <summary>
		/// These bytes are identical to C0B_00_SetSlideType(0), so the two calls produce the same
		/// packet.
		/// </summary>
		public static SlidePrinterByteCommand C0B_MoveLifterToUpPosition()
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x0b, 0x00, 0x00, 0x00, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C0C_SetUsbSerialForEnumeration(byte s1, byte s2, byte s3)
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x0c, s1, s2, s3, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C0D_TightenRibbon()
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x0d, 0x00, 0x00, 0x00, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C0F_DoSlideLoadAndEjectCycle()
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x0f, 0x00, 0x00, 0x00, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C10_DoRibbonCalibration()
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x10, 0x00, 0x00, 0x00, 0x00).ConcatChecksum());
		/// <summary>
		/// The eight-byte header, checksum included, is built first. It is then passed with the
		/// page data and page number to StatusUtility.AppendFlashPageData, whose result becomes the
		/// command's bytes.
		/// </summary>
		public static SlidePrinterByteCommand C11_StoreFlashPageData(byte p, ByteSequence data)
			=> new SlidePrinterByteCommand(StatusUtility.AppendFlashPageData(new ByteSequence(0x1b, 0x04, 0x11, p, 0x00, 0x00, 0x00).ConcatChecksum(), data, p));
		public static SlidePrinterByteCommand C12_RequestFlashPageData(byte p)
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x12, p, 0x00, 0x00, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C15_RestoreFactoryDefaults()
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x15, 0x00, 0x00, 0x00, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C16_SaveFactoryDefaults()
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x16, 0x00, 0x00, 0x00, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C17_SetSystemModelAndOem(byte m, byte oem)
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x17, m, oem, 0x00, 0x00).ConcatChecksum());
		public static SlidePrinterByteCommand C1a_DoRibbonRotationSensorCalibration()
			=> new SlidePrinterByteCommand(new ByteSequence(0x1b, 0x04, 0x1a, 0x00, 0x00, 0x00, 0x00).ConcatChecksum());

		
		/// <summary>
		/// Returns a newly copied array, so changing it does not alter this command.
		/// </summary>
		public byte[] GetBytes() => Bytes.GetBytes();

		/// <summary>
		/// printing speed
		/// </summary>
		public static SlidePrinterByteCommand SP00_PrintSpeed(byte value) => SystemPageBuilder().Build(0x00, value);

		/// <summary>
		/// mechanical adjustment
		/// </summary>
		public static SlidePrinterByteCommand SP01_HeadResistance(ushort value) => SystemPageBuilder().Build(0x01, value);

		/// <summary>
		/// the terminal position adjustment of a card holder + ribbon take-up motor
		/// </summary>
		public static SlidePrinterByteCommand SP03_RibbonTakeUpMotorAdjustment(sbyte value) => SystemPageBuilder().Build(0x03, value);

		/// <summary>
		/// Ribbon supply motor terminal position adjustment
		/// </summary>
		public static SlidePrinterByteCommand SP04_RibbonSupplyMotorAdjustment(sbyte value) => SystemPageBuilder().Build(0x04, value);

		/// <summary>
		/// Mono ribbon type 1 for heat adjustment
		/// </summary>
		public static SlidePrinterByteCommand SP05_Type1MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(0x05, value);

		/// <summary>
		/// Color ribbon type 1 heat adjustment
		/// </summary>
		public static SlidePrinterByteCommand SP06_Type1ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(0x06, value);

		/// <summary>
		/// Mono ribbon type 2 heat adjustment
		/// </summary>
		public static SlidePrinterByteCommand SP07_Type2MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(0x07, value);

		/// <summary>
		/// Color ribbon type 2 heat adjustment
		/// </summary>
		public static SlidePrinterByteCommand SP08_Type2ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(0x08, value);

		/// <summary>
		/// not used
		/// </summary>
		public static SlidePrinterByteCommand SP09_NotUsed(sbyte value) => SystemPageBuilder().Build(0x09, value);

		/// <summary>
		/// space opening sensor position adjustment
		/// </summary>
		public static SlidePrinterByteCommand SP10_TofOffset(sbyte value) => SystemPageBuilder().Build(0x0a, value);
		
		/// <summary>
		/// position adjustment – Horizontal
		/// </summary>
		public static SlidePrinterByteCommand SP11_HorizontalOffset(sbyte value) => SystemPageBuilder().Build(0x0b, value);
		
		/// <summary>
		/// heat – (nigra)
		/// </summary>
		public static SlidePrinterByteCommand SP12_BlackPrintHeat(byte value) => SystemPageBuilder().Build(0x0c, value);
		
		/// <summary>
		/// black + shower fast sweeping heat
		/// </summary>
		public static SlidePrinterByteCommand SP13_ColorPrintHeat(byte value) => SystemPageBuilder().Build(0x0d, value);


		/// <summary>
		/// 0 - NORMAL to enable printing
		/// 1 - Pagethrough to disable printing, have all the features
		/// </summary>
		public static SlidePrinterByteCommand SP19_PrinterControlMode(byte value) => SystemPageBuilder().Build(0x13, value);

		/// <summary>
		/// Each call creates a new builder bound to C00_SetSystemSetupVariables. The SP methods
		/// give the setting number in hex, so SP10 uses offset 0x0a and SP19 uses 0x13.
		/// SP03_RibbonTakeUpMotorAdjustment(-3) sends 0xFD with a count of 1, and
		/// SP01_HeadResistance(0x1234) sends a count of 2 with 0x12 then 0x34.
		/// </summary>
		public static SystemPageBuilder<SlidePrinterByteCommand> SystemPageBuilder() 
			=> new SystemPageBuilder<SlidePrinterByteCommand>(C00_SetSystemSetupVariables);
	}
}
