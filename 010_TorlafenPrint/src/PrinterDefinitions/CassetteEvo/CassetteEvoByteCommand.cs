/*
 * Builds the command set for the newer cassette printer. It uses the same 7-byte header and
 * checksum layout as CassettePrinterByteCommand, so the methods the two classes share yield
 * identical bytes. Two commands differ: C17 repeats the OEM byte into slots that are otherwise
 * zero, and NewST07 starts with the 0x1B 0x06 prefix held in MacSTM instead of the 0x04 or 0x05
 * groups. Setup page values pass through SystemPageBuilder into C00_SetSystemSetupVariables, and
 * senders read the result through GetBytes.
 */
using System.Collections.Generic;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.CassetteEvo;


/// <summary>
/// With a private constructor, only the static factories below create instances.
/// </summary>
public class CassetteEvoByteCommand : IPrinterCommand
{
    private CassetteEvoByteCommand(ByteSequence bytes) { Bytes = bytes; }

    public ByteSequence Bytes { get; }

    public byte[] GetBytes() => Bytes.GetBytes();

    /// <summary>
    /// For the same four values this matches AutoloaderByteCommand.C09_SetBinString byte for byte.
    /// </summary>
    public static CassetteEvoByteCommand A05_09_SetHopperTypes(byte hopper1, byte hopper2, byte hopper3, byte hopper4) 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x09, hopper1, hopper2, hopper3, hopper4}).ConcatChecksum());
    /// <summary>
    /// PadTo(7, 0) fills the three-byte header with zeros to seven bytes, so the checksum is
    /// computed over the usual length.
    /// </summary>
    public static CassetteEvoByteCommand A05_15_RestoreAutoloaderFactoryDefaults() 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x15}).PadTo(7, 0).ConcatChecksum());
    public static CassetteEvoByteCommand C00_SetSystemSetupVariables(byte o, byte n, byte b1, byte b2) 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x00, o, n, b1, b2}).ConcatChecksum());
    public static CassetteEvoByteCommand C05_ResetSystem() 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x05, 0, 0, 0, 0}).ConcatChecksum());
    public static CassetteEvoByteCommand C07_FirmwareUpdate() 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x07, 0, 0, 0, 0}).ConcatChecksum());
    public static CassetteEvoByteCommand C09_TightenRibbon() 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x09, 0, 0, 0, 0}).ConcatChecksum());
    public static CassetteEvoByteCommand C0A_ToggleHeadLifter() 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0A, 0, 0, 0, 0}).ConcatChecksum());
    /// <summary>
    /// Opcode 0x0B is shared with C0B_01 and C0B_MoveLifterToUpPosition. Byte 3 selects the variant
    /// (0 or 1), and the value sits in byte 4 for the slide type or byte 5 for the slide count.
    /// </summary>
    public static CassetteEvoByteCommand C0B_00_SetSlideType(byte b) 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0B, 0, b, 0, 0}).ConcatChecksum());
    public static CassetteEvoByteCommand C0B_01_SetSlideCount(byte b) 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0B, 1, 0, b, 0}).ConcatChecksum());
    /// <summary>
    /// All arguments are zero, so the bytes are the same as C0B_00_SetSlideType(0).
    /// </summary>
    public static CassetteEvoByteCommand C0B_MoveLifterToUpPosition() 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0B, 0, 0, 0, 0}).ConcatChecksum());
    public static CassetteEvoByteCommand C0C_SetUsbSerialForEnumeration(byte s1, byte s2, byte s3) 
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0C, s1, s2, s3, 0}).ConcatChecksum());
    public static CassetteEvoByteCommand C0F_DoCassetteLoadAndEjectCycle()
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x0F, 0, 0, 0, 0}).ConcatChecksum());
    public static CassetteEvoByteCommand C10_DoRibbonCalibration()
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x10, 0, 0, 0, 0}).ConcatChecksum());
    /// <summary>
    /// p appears in the checksummed header and is also handed to StatusUtility.AppendFlashPageData
    /// together with the data; that call returns the sequence that is sent.
    /// </summary>
    public static CassetteEvoByteCommand C11_StoreFlashPageData(byte p, ByteSequence data)
        => new(StatusUtility.AppendFlashPageData(new ByteSequence(new byte[] {0x1B, 0x04, 0x11, p, 0, 0, 0}).ConcatChecksum(), data, p));
    public static CassetteEvoByteCommand C12_RequestFlashPageData(byte p)
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x12, p, 0, 0, 0}).ConcatChecksum());
    public static CassetteEvoByteCommand C15_RestoreFactoryDefaults()
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x15, 0, 0, 0, 0}).ConcatChecksum());
    public static CassetteEvoByteCommand C16_SaveFactoryDefaults()
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x16, 0, 0, 0, 0}).ConcatChecksum());
    public static CassetteEvoByteCommand C17_SetSystemModelAndOem(byte m, byte oem)
    {
        // The cassette version sends zeros after oem, but this header repeats oem in bytes 4, 5
        // and 6. For m = 2 and oem = 9 the header is 1B 04 17 02 09 09 09, and the checksum
        // follows.
        return new(new ByteSequence(new byte[]
        {
            0x1B, 0x04, 0x17,
            m, oem,
            oem, oem
        }).ConcatChecksum());
    }

    private static ByteSequence ToSTM32 { get; } = new(new byte[]{0x1B, 0x05});
    /// <summary>
    /// The header is MacSTM (0x1B 0x06), then 0x07, the three given octets and a fixed 0xA5, which
    /// makes seven bytes before the checksum. The other MAC octets are not part of this command.
    /// </summary>
    public static CassetteEvoByteCommand NewST07_StoreNewMacAddress(byte octet4, byte octet5, byte octet6) 
        => new(MacSTM.Append(
            new byte[] {0x07,
                octet4, octet5, octet6, // Byte 4, 5, 6
                0xA5}).ConcatChecksum());
    /// <summary>
    /// Read only when NewST07 runs, so declaring it after that method does not change the value
    /// used.
    /// </summary>
    private static ByteSequence MacSTM { get; } = new (new byte[]{0x1B, 0x06});
    /// <summary>
    /// The checksum is added before displayBytes is appended, so it covers only the header, with n
    /// in byte 3.
    /// </summary>
    public static CassetteEvoByteCommand C18_SetPrinterDisplayStringForTowerSystem(byte n, ByteSequence displayBytes)
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x18, n, 0, 0, 0}).ConcatChecksum().AppendSequence(displayBytes));
    public static CassetteEvoByteCommand C1d_FeedDataThroughToTheRobotSystem(IEnumerable<byte> toForward)
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x1D, 0, 0, 0, 0}).ConcatChecksum().Append(toForward));
    public static CassetteEvoByteCommand C23_ToggleDoorPosition()
        => new(new ByteSequence(new byte[] {0x1B, 0x04, 0x23, 0, 0, 0, 0}).ConcatChecksum());
    
    /// <summary>
    /// Each SP method fixes one setup index, and the parameter type chooses the Build overload. For
    /// example, SP11_HorizontalOffset(5) calls Build(11, (sbyte)5).
    /// </summary>
    public static CassetteEvoByteCommand SP00_PrintSpeed(byte value) => SystemPageBuilder().Build(0, value);
    public static CassetteEvoByteCommand SP01_HeadResistance(ushort value) => SystemPageBuilder().Build(1, value);
    public static CassetteEvoByteCommand SP03_RibbonTakeUpMotorAdjustment(sbyte value) => SystemPageBuilder().Build(3, value);
    public static CassetteEvoByteCommand SP04_RibbonSupplyMotorAdjustment(sbyte value) => SystemPageBuilder().Build(4, value);
    public static CassetteEvoByteCommand SP05_Type1MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(5, value);
    public static CassetteEvoByteCommand SP06_Type1ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(6, value);
    public static CassetteEvoByteCommand SP07_Type2MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(7, value);
    public static CassetteEvoByteCommand SP08_Type2ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(8, value);
    public static CassetteEvoByteCommand SP09_NotUsed(sbyte value) => SystemPageBuilder().Build(9, value);
    public static CassetteEvoByteCommand SP10_TofOffset(sbyte value) => SystemPageBuilder().Build(10, value);
    public static CassetteEvoByteCommand SP11_HorizontalOffset(sbyte value) => SystemPageBuilder().Build(11, value);
    public static CassetteEvoByteCommand SP12_DriverMonoHeatLevel(byte value) => SystemPageBuilder().Build(12, value);
    public static CassetteEvoByteCommand SP13_DriverColorHeatLevel(byte value) => SystemPageBuilder().Build(13, value);
    public static CassetteEvoByteCommand SP14_DriverRibbonType(byte value) => SystemPageBuilder().Build(14, value);
    public static CassetteEvoByteCommand SP15_CassetteInMode(byte value) => SystemPageBuilder().Build(15, value);
    public static CassetteEvoByteCommand SP16_CassetteInDelayTime(byte value) => SystemPageBuilder().Build(16, value);
    /// <summary>
    /// Each call creates a fresh builder bound to C00_SetSystemSetupVariables, so no state carries
    /// over between commands.
    /// </summary>
    public static SystemPageBuilder<CassetteEvoByteCommand> SystemPageBuilder() 
        => new (C00_SetSystemSetupVariables);
}
