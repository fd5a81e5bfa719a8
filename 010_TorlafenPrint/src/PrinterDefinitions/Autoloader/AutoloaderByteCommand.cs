/*
 * Builds autoloader commands, all starting 0x1B 0x05: a 7-byte header, a checksum from
 * ConcatChecksum and, for the display-string and description-file commands, data appended after
 * that checksum. Headers given with fewer than seven bytes are first zero-filled by PadTo. Setup
 * page values go through SystemPageBuilder into C02_SetSystemSetupVariables, so the setup opcode
 * here is 0x02, not the printers' 0x00.
 */
namespace Torlafen.Print.PrinterDefinitions.Autoloader;

/// <summary>
/// This is a record with a public constructor, unlike the printer command classes, so any
/// ByteSequence can be wrapped without a header or checksum. Record equality compares Bytes using
/// ByteSequence's own Equals.
/// </summary>
public record AutoloaderByteCommand: IPrinterCommand
{
    public AutoloaderByteCommand(ByteSequence bytes) { Bytes = bytes; }
    
    public ByteSequence Bytes { get; }

    public byte[] GetBytes() => Bytes.GetBytes();
    /// <summary>
    /// The move code goes in byte 3, and PadTo zero-fills bytes 4 to 6. For example, 3 gives 1B 05
    /// 00 03 00 00 00, followed by the checksum.
    /// </summary>
    public static AutoloaderByteCommand C00_RobotMoveCommands(byte robotMoveCommand)
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x00, robotMoveCommand}).PadTo(7, 0).ConcatChecksum());
    public static AutoloaderByteCommand C01_SetFlagPowerCompleted()
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x01, 0, 0, 0, 0}).ConcatChecksum());
    public static AutoloaderByteCommand C02_SetSystemSetupVariables(byte o, byte n, byte b1, byte b2) 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x02, o, n, b1, b2}).ConcatChecksum());
    public static AutoloaderByteCommand C03_SolenoidOnTest()
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x03, 0, 0, 0, 0}).ConcatChecksum());
    /// <summary>
    /// sz goes in byte 3. displayData is appended after the checksum, so the checksum covers only
    /// the header.
    /// </summary>
    public static AutoloaderByteCommand C04_StorePrinterDisplayString(byte sz, ByteSequence displayData) 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x04, sz, 0, 0, 0}).ConcatChecksum().AppendSequence(displayData));
    public static AutoloaderByteCommand C05_ResetSystem() 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x05, 0, 0, 0, 0}).ConcatChecksum());
    public static AutoloaderByteCommand C06_DoPickFunctionAtCurrentPosition() 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x06, 0, 0, 0, 0}).ConcatChecksum());
    public static AutoloaderByteCommand C07_FirmwareUpdate() 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x07, 0, 0, 0, 0}).ConcatChecksum());
    public static AutoloaderByteCommand C08_DumpCassetteToPrinterForEject() 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x08, 0, 0, 0, 0}).ConcatChecksum());
    public static AutoloaderByteCommand C09_SetBinString(byte b1, byte b2, byte b3, byte b4)
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x09, b1, b2, b3, b4}).ConcatChecksum());
    public static AutoloaderByteCommand C0b_DoCassetteDropAtCurrentPosition()
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x0B, 0, 0, 0, 0}).ConcatChecksum());
    /// <summary>
    /// Opcode 0x0C takes a subcommand in byte 3: 0x01 here with no argument, or 0x02 in
    /// C0C_MoveToFlipperPosition with xx in byte 4.
    /// </summary>
    public static AutoloaderByteCommand C0C_ToggleFlipperPosition() 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x0C, 0x01}).PadTo(7, 0).ConcatChecksum());
    public static AutoloaderByteCommand C0C_MoveToFlipperPosition(byte xx)
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x0C, 0x02, xx}).PadTo(7, 0).ConcatChecksum());
    /// <summary>
    /// xx and k fill bytes 3 and 4, and PadTo zeroes bytes 5 and 6.
    /// </summary>
    public static AutoloaderByteCommand C0D_EmulateKeyPress(byte xx, byte k)
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x0D, xx, k}).PadTo(7, 0).ConcatChecksum());
    public static AutoloaderByteCommand C0F_ForceCassettePusherCycle()
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x0F, 0, 0, 0, 0}).ConcatChecksum());
    /// <summary>
    /// Header arguments are all zero; the file data follows the checksum, as in C12 below.
    /// </summary>
    public static AutoloaderByteCommand C11_StoreBinStringDescriptionFile(ByteSequence data)
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x11, 0, 0, 0, 0}).ConcatChecksum().AppendSequence(data));
    public static AutoloaderByteCommand C12_StoreDisplayStringDescriptionFile(ByteSequence data)
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x12, 0, 0, 0, 0}).ConcatChecksum().AppendSequence(data));
    public static AutoloaderByteCommand C15_RestoreFactoryDefaults()
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x15, 0, 0, 0, 0}).ConcatChecksum());
    public static AutoloaderByteCommand C16_SaveFactoryDefaults()
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x16, 0, 0, 0, 0}).ConcatChecksum());
    public static AutoloaderByteCommand C17_FeedStartConveyorSystem()
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x17, 0, 0, 0, 0}).ConcatChecksum());
    /// <summary>
    /// s and r fill bytes 3 and 4; bytes 5 and 6 stay zero.
    /// </summary>
    public static AutoloaderByteCommand C1C_SetMasterStatus(byte s, byte r) 
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x1C, s, r, 0, 0}).ConcatChecksum());
    public static AutoloaderByteCommand C1e_ForceBinEmptyCalibration()
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x1E, 0, 0, 0, 0}).ConcatChecksum());
    public static AutoloaderByteCommand C23_DoBinCalibrationCheck()
        => new(new ByteSequence(new byte[] {0x1B, 0x05, 0x23, 0, 0, 0, 0}).ConcatChecksum());

    
    /// <summary>
    /// Offsets are signed single values. SP07, SP09, SP11 and SP13 take a ushort, and each is
    /// followed by an index with no method (8, 10, 12, 14).
    /// </summary>
    public static AutoloaderByteCommand SP00_FlipperHomePositionOffset(sbyte value) => SystemPageBuilder().Build(0, value);
    public static AutoloaderByteCommand SP01_SwingHomePositionOffset(sbyte value) => SystemPageBuilder().Build(1, value);
    public static AutoloaderByteCommand SP02_PrinterSwingPositionOffset(sbyte value) => SystemPageBuilder().Build(2, value);
    public static AutoloaderByteCommand SP03_Bin1SwingPositionOffset(sbyte value) => SystemPageBuilder().Build(3, value);
    public static AutoloaderByteCommand SP04_Bin2SwingPositionOffset(sbyte value) => SystemPageBuilder().Build(4, value);
    public static AutoloaderByteCommand SP05_Bin3SwingPositionOffset(sbyte value) => SystemPageBuilder().Build(5, value);
    public static AutoloaderByteCommand SP06_Bin4SwingPositionOffset(sbyte value) => SystemPageBuilder().Build(6, value);
    public static AutoloaderByteCommand SP07_Bin1ZeroCassettePosition(ushort value) => SystemPageBuilder().Build(7, value);
    public static AutoloaderByteCommand SP09_Bin2ZeroCassettePosition(ushort value) => SystemPageBuilder().Build(9, value);
    public static AutoloaderByteCommand SP11_Bin3ZeroCassettePosition(ushort value) => SystemPageBuilder().Build(11, value);
    public static AutoloaderByteCommand SP13_Bin4ZeroCassettePosition(ushort value) => SystemPageBuilder().Build(13, value);
    public static AutoloaderByteCommand SP15_Flipper90PositionOffset(sbyte value) => SystemPageBuilder().Build(15, value);
    public static AutoloaderByteCommand SP16_Flipper95PositionOffset(sbyte value) => SystemPageBuilder().Build(16, value);

    /// <summary>
    /// Each call creates a new builder bound to C02_SetSystemSetupVariables as the factory for
    /// every SP command.
    /// </summary>
    public static SystemPageBuilder<AutoloaderByteCommand> SystemPageBuilder() 
        => new (C02_SetSystemSetupVariables);
}
