/*
 * Static factories build each cassette printer command as a 7-byte header followed by a checksum
 * from ConcatChecksum, and some commands append a payload after that. Byte 1 selects the group:
 * 0x04 for printer commands and 0x05 for the two A05 commands, which use the autoloader's group.
 * The SP methods go through SystemPageBuilder, which turns a setup index and a typed value into a
 * C00_SetSystemSetupVariables call. Senders take the finished bytes from GetBytes.
 */
using System.Collections.Generic;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.Cassette;


/// <summary>
/// The constructor is private, so every instance comes from a factory below and keeps the
/// header-plus-checksum layout.
/// </summary>
public class CassettePrinterByteCommand: IPrinterCommand
{
    private CassettePrinterByteCommand(ByteSequence bytes) { Bytes = bytes; }

    public ByteSequence Bytes { get; }

    /// <summary>
    /// For the same four values this yields exactly the bytes of
    /// AutoloaderByteCommand.C09_SetBinString.
    /// </summary>
    public static CassettePrinterByteCommand A05_09_SetHopperTypes(byte hopper1, byte hopper2, byte hopper3, byte hopper4) 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x09, hopper1, hopper2, hopper3, hopper4}).ConcatChecksum());
    /// <summary>
    /// Only three header bytes are given, so PadTo(7, 0) fills the sequence with zeros to seven
    /// bytes before the checksum is added.
    /// </summary>
    public static CassettePrinterByteCommand A05_15_RestoreAutoloaderFactoryDefaults() 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x15}).PadTo(7, 0).ConcatChecksum());
    /// <summary>
    /// SystemPageBuilder uses this as its factory; o, n, b1 and b2 fill bytes 3 to 6 in that order.
    /// </summary>
    public static CassettePrinterByteCommand C00_SetSystemSetupVariables(byte o, byte n, byte b1, byte b2) 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x00, o, n, b1, b2}).ConcatChecksum());
    public static CassettePrinterByteCommand C05_ResetSystem() 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x05, 0, 0, 0, 0}).ConcatChecksum());
    public static CassettePrinterByteCommand C07_FirmwareUpdate() 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x07, 0, 0, 0, 0}).ConcatChecksum());
    public static CassettePrinterByteCommand C09_TightenRibbon() 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x09, 0, 0, 0, 0}).ConcatChecksum());
    public static CassettePrinterByteCommand C0A_ToggleHeadLifter() 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0A, 0, 0, 0, 0}).ConcatChecksum());
    /// <summary>
    /// Opcode 0x0B is shared by three commands. They are told apart by byte 3 (0 or 1) and by the
    /// slot that carries the value: the slide type goes in byte 4 and the slide count in byte 5.
    /// </summary>
    public static CassettePrinterByteCommand C0B_00_SetSlideType(byte b) 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0B, 0, b, 0, 0}).ConcatChecksum());
    public static CassettePrinterByteCommand C0B_01_SetSlideCount(byte b) 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0B, 1, 0, b, 0}).ConcatChecksum());
    /// <summary>
    /// All four argument bytes are zero, so this produces the same bytes as C0B_00_SetSlideType(0).
    /// </summary>
    public static CassettePrinterByteCommand C0B_MoveLifterToUpPosition() 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0B, 0, 0, 0, 0}).ConcatChecksum());
    public static CassettePrinterByteCommand C0C_SetUsbSerialForEnumeration(byte s1, byte s2, byte s3) 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0C, s1, s2, s3, 0}).ConcatChecksum());
    public static CassettePrinterByteCommand C0F_DoCassetteLoadAndEjectCycle()
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0F, 0, 0, 0, 0}).ConcatChecksum());
    public static CassettePrinterByteCommand C10_DoRibbonCalibration()
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x10, 0, 0, 0, 0}).ConcatChecksum());
    /// <summary>
    /// The page number p goes into the checksummed header and is also passed to
    /// StatusUtility.AppendFlashPageData with the data; that call returns the sequence that is
    /// sent.
    /// </summary>
    public static CassettePrinterByteCommand C11_StoreFlashPageData(byte p, ByteSequence data)
        => new(StatusUtility.AppendFlashPageData(new ByteSequence(new byte[] {0x1B, 0x04, 0x11, p, 0, 0, 0}).ConcatChecksum(), data, p));
    public static CassettePrinterByteCommand C12_RequestFlashPageData(byte p)
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x12, p, 0, 0, 0}).ConcatChecksum());
    public static CassettePrinterByteCommand C15_RestoreFactoryDefaults()
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x15, 0, 0, 0, 0}).ConcatChecksum());
    public static CassettePrinterByteCommand C16_SaveFactoryDefaults()
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x16, 0, 0, 0, 0}).ConcatChecksum());
    public static CassettePrinterByteCommand C17_SetSystemModelAndOem(byte m, byte oem)
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x17, m, oem, 0, 0}).ConcatChecksum());
    /// <summary>
    /// The checksum is added before the display bytes are appended, so it is computed over the
    /// 7-byte header alone.
    /// </summary>
    public static CassettePrinterByteCommand C18_SetPrinterDisplayStringForTowerSystem(byte n, ByteSequence displayBytes)
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x18, n, 0, 0, 0}).ConcatChecksum().AppendSequence(displayBytes));
    /// <summary>
    /// Uses Append for a plain byte enumeration, where other commands use AppendSequence for a
    /// ByteSequence; the forwarded bytes follow the checksum.
    /// </summary>
    public static CassettePrinterByteCommand C1d_FeedDataThroughToTheRobotSystem(IEnumerable<byte> toForward)
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x1D, 0, 0, 0, 0}).ConcatChecksum().Append(toForward));
    public static CassettePrinterByteCommand C23_ToggleDoorPosition()
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x23, 0, 0, 0, 0}).ConcatChecksum());

    public byte[] GetBytes() => Bytes.GetBytes();

    /// <summary>
    /// The parameter type (byte, sbyte or ushort) selects the Build overload. For example,
    /// SP10_TofOffset(-2) calls Build(10, (sbyte)-2).
    /// </summary>
    public static CassettePrinterByteCommand SP00_PrintSpeed(byte value) => SystemPageBuilder().Build(0, value);
    /// <summary>
    /// No method uses index 2, and numbering resumes at 3 after this ushort setting. The autoloader
    /// follows the same pattern, where each ushort index is followed by a skipped one.
    /// </summary>
    public static CassettePrinterByteCommand SP01_HeadResistance(ushort value) => SystemPageBuilder().Build(1, value);
    public static CassettePrinterByteCommand SP03_RibbonTakeUpMotorAdjustment(sbyte value) => SystemPageBuilder().Build(3, value);
    public static CassettePrinterByteCommand SP04_RibbonSupplyMotorAdjustment(sbyte value) => SystemPageBuilder().Build(4, value);
    public static CassettePrinterByteCommand SP05_Type1MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(5, value);
    public static CassettePrinterByteCommand SP06_Type1ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(6, value);
    public static CassettePrinterByteCommand SP07_Type2MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(7, value);
    public static CassettePrinterByteCommand SP08_Type2ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(8, value);
    public static CassettePrinterByteCommand SP09_NotUsed(sbyte value) => SystemPageBuilder().Build(9, value);
    public static CassettePrinterByteCommand SP10_TofOffset(sbyte value) => SystemPageBuilder().Build(10, value);
    public static CassettePrinterByteCommand SP11_HorizontalOffset(sbyte value) => SystemPageBuilder().Build(11, value);
    public static CassettePrinterByteCommand SP12_DriverMonoHeatLevel(byte value) => SystemPageBuilder().Build(12, value);
    public static CassettePrinterByteCommand SP13_DriverColorHeatLevel(byte value) => SystemPageBuilder().Build(13, value);
    public static CassettePrinterByteCommand SP14_DriverRibbonType(byte value) => SystemPageBuilder().Build(14, value);
    public static CassettePrinterByteCommand SP15_CassetteInMode(byte value) => SystemPageBuilder().Build(15, value);
    public static CassettePrinterByteCommand SP16_CassetteInDelayTime(byte value) => SystemPageBuilder().Build(16, value);
    /// <summary>
    /// A new builder is created on every call and bound to C00_SetSystemSetupVariables, so no
    /// builder state is shared between commands.
    /// </summary>
    public static SystemPageBuilder<CassettePrinterByteCommand> SystemPageBuilder() 
        => new (C00_SetSystemSetupVariables);
}
