/*
 * Builds SlideEvoByteCommand frames from literal byte arrays through static factory methods.
 * System commands start with 0x1b, 0x04 and a command code. They are padded with PadTo(7, 0)
 * unless their bytes already reach 7, and most are closed with ConcatChecksum. Other prefixes
 * (0x1b with 0x06, 0x51, 0x52 or 0x53) form the MAC address, print header, panel and prefeed
 * frames. The SP methods go through SystemPageBuilder, which is bound to
 * C00_SetSystemSetupVariables, and each instance returns its stored frame through GetBytes.
 */
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.SlideEvo
{
    /// <summary>
    /// Same shape as LX910ByteCommand, except that each factory writes the prefix into its own
    /// array instead of using shared properties.
    /// </summary>
    public class SlideEvoByteCommand : IPrinterCommand
    {
        /// <summary>
        /// Internal rather than private, so other code in the assembly can wrap any ByteSequence
        /// directly, and the constructor checks no layout.
        /// </summary>
        internal SlideEvoByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }

        public ByteSequence Bytes { get; }

        /// <summary>
        /// A new builder on each call, bound to C00_SetSystemSetupVariables; every SP method below
        /// produces its frame this way.
        /// </summary>
        public static SystemPageBuilder<SlideEvoByteCommand> SystemPageBuilder() => new SystemPageBuilder<SlideEvoByteCommand>(C00_SetSystemSetupVariables);

        /// <summary>
        /// Delegates to ByteSequence.GetBytes on the stored frame, including the checksum where the
        /// factory added one.
        /// </summary>
        public byte[] GetBytes() => Bytes.GetBytes();

        // system

        public static SlideEvoByteCommand C00_SetSystemSetupVariables(
            byte offset,
            byte numberOfBytes,
            byte b1,
            byte b2) => new SlideEvoByteCommand(new ByteSequence(
                new byte[] { 0x1b, 0x04, 0x00, offset, numberOfBytes, b1, b2 }).ConcatChecksum());
        /// <summary>
        /// The argument-free layout is 1b 04 01, filled with zeros to 1b 04 01 00 00 00 00 and then
        /// checksummed. C00 above skips padding because all seven of its bytes are given.
        /// </summary>
        public static SlideEvoByteCommand C01_FeedServoMotorTest() => new SlideEvoByteCommand(new ByteSequence(
                new byte[] { 0x1b, 0x04, 0x01 }).PadTo(7, 0).ConcatChecksum());
        public static SlideEvoByteCommand C02_ForceRibbonPorSeq() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x02 }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// tt is the only argument, at index 3.
        /// </summary>
        public static SlideEvoByteCommand C03_RequestStatus(byte tt) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x03, tt }).PadTo(7, 0).ConcatChecksum());
        public static SlideEvoByteCommand C05_ResetTheSystem() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x05 }).PadTo(7, 0).ConcatChecksum());
        public static SlideEvoByteCommand C06_RibbonReverse() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x06 }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// bb and pc take indexes 3 and 4, followed by two zero pad bytes.
        /// </summary>
        public static SlideEvoByteCommand C07_FirmwareUpdate(
            byte bb,
            byte pc) => new SlideEvoByteCommand(new ByteSequence(
                new byte[] { 0x1b, 0x04, 0x07, bb, pc }).PadTo(7, 0).ConcatChecksum());

        public static SlideEvoByteCommand C09_ClearSerialMemory() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x09 }).PadTo(7, 0).ConcatChecksum());
        public static SlideEvoByteCommand C0A_ToggleLifter() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x0a }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// The sub-selector 0x00 sits at index 3, before tt.
        /// </summary>
        public static SlideEvoByteCommand C0B_00SetSlideType(byte tt) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x0b, 0x00, tt }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// Same code 0x0b, but with sub-selector 0x01 and a fixed 0x00 before tt. This puts tt at
        /// index 5, with one zero pad byte after it.
        /// </summary>
        public static SlideEvoByteCommand C0B_00SetSlideCount(byte tt) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x0b, 0x01, 0x00, tt }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// s1 to s3 take indexes 3 to 5, with one zero pad byte at index 6.
        /// </summary>
        public static SlideEvoByteCommand C0C_SetUsbSerialForEnumeration(
            byte s1,
            byte s2,
            byte s3) => new SlideEvoByteCommand(new ByteSequence(
                new byte[] { 0x1b, 0x04, 0x0c, s1, s2, s3 }).PadTo(7, 0).ConcatChecksum());
        public static SlideEvoByteCommand C0D_RibbonAdvanceForward() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x0d }).PadTo(7, 0).ConcatChecksum());
        // 0x0E retired
        public static SlideEvoByteCommand C0F_DoASlideLoadAndEjectCycle() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x0f }).PadTo(7, 0).ConcatChecksum());
        public static SlideEvoByteCommand C10_DoRibbonCalibrationForColorRibbon() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x10 }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// The header with page p is checksummed first. StatusUtility.AppendFlashPageData then adds
        /// flashPageData after it and receives p again.
        /// </summary>
        public static SlideEvoByteCommand C11_StoreFlashPageData(
            byte p,
            ByteSequence flashPageData) => new SlideEvoByteCommand(StatusUtility.AppendFlashPageData(new ByteSequence(
                new byte[] { 0x1b, 0x04, 0x11, p }).PadTo(7, 0).ConcatChecksum(),
                flashPageData,
                p));

        /// <summary>
        /// Same header layout as C11, without any appended data.
        /// </summary>
        public static SlideEvoByteCommand C12_RequestFlashPageData(byte p) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x12, p }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// The four fixed bytes after code 0x14 fill all 7 positions, so the frame is not padded
        /// and they are sent as written.
        /// </summary>
        public static SlideEvoByteCommand C14_ClearThePrintCounts() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x14, 0xaa, 0xbb, 0xcc, 0xdd }).ConcatChecksum());
        public static SlideEvoByteCommand C15_RestoreFactoryDefaultsFromFlash() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x15 }).PadTo(7, 0).ConcatChecksum());
        public static SlideEvoByteCommand C16_SetFactoryDefaultsToFlash() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x16 }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// oem is repeated in all three slots after m, which gives 7 bytes without padding.
        /// </summary>
        public static SlideEvoByteCommand C17_SetSystemModelAndOemS(
            byte m,
            byte oem) => new SlideEvoByteCommand(new ByteSequence(
                new byte[] { 0x1b, 0x04, 0x17, m, oem, oem, oem }).ConcatChecksum());
        // 0x18 retired

        public static SlideEvoByteCommand C1C_SetOemRibbonAndMediaValues(byte rr, byte mm) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x1c, rr, mm }).PadTo(7, 0).ConcatChecksum());
        public static SlideEvoByteCommand C1A_LoadASlide() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x1a }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// Uses the same code 0x1c as C1C_SetOemRibbonAndMediaValues. Here the bytes after the code
        /// are only zero padding, where that method puts rr and mm.
        /// </summary>
        public static SlideEvoByteCommand C1C_DoSlideOutputCycle() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x1c }).PadTo(7, 0).ConcatChecksum());
        // 0x1D 0x1E retired


        public static SlideEvoByteCommand C22_RequestFlashPageDataForStmicroSystemNoOutputToPc(byte p) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x22, p }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// kk is the only argument, at index 3.
        /// </summary>
        public static SlideEvoByteCommand C23_SetKeyPressed(byte kk) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x23, kk }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// Two error bytes at indexes 3 and 4, followed by two zero pad bytes.
        /// </summary>
        public static SlideEvoByteCommand C24_SetErrorCode(byte e1, byte e2) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x24, e1, e2 }).PadTo(7, 0).ConcatChecksum());
        public static SlideEvoByteCommand C25_StoreDisplayStringDescriptionFile() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x25 }).PadTo(7, 0).ConcatChecksum());
        public static SlideEvoByteCommand C26_DisplayStringFileDataNnString(byte nn) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x26, nn }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// dd and tt take indexes 3 and 4.
        /// </summary>
        public static SlideEvoByteCommand C27_SendStringToDisplay(byte dd, byte tt) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x27, dd, tt }).PadTo(7, 0).ConcatChecksum());
        //0x28 retired
        public static SlideEvoByteCommand C29_DumpSmartBufferXxBufferSelect0Or1(byte xx) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x29, xx }).PadTo(7, 0).ConcatChecksum());

        // 0x2A and 0x2B fluid commands

        public static SlideEvoByteCommand C2A_TurnOnAirValve() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x2a }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// Argument-free: 1b 04 2b, padded to 7 bytes and then checksummed.
        /// </summary>
        public static SlideEvoByteCommand C2B_PressurizeAirPump() => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x04, 0x2b }).PadTo(7, 0).ConcatChecksum());

        /// <summary>
        /// Offsets follow the field widths. SP00 is one byte at 0, and SP01 is a ushort at 1 and 2,
        /// so SP03 comes next.
        /// </summary>
        public static SlideEvoByteCommand SP00_PrintSpeed(byte value) => SystemPageBuilder().Build(0, value);
        public static SlideEvoByteCommand SP01_HeadResistance(ushort value) => SystemPageBuilder().Build(1, value);
        /// <summary>
        /// From 3 to 11, each field is a single signed byte at consecutive offsets.
        /// </summary>
        public static SlideEvoByteCommand SP03_RibbonTakeUpMotorAdjustment(sbyte value) => SystemPageBuilder().Build(3, value);
        public static SlideEvoByteCommand SP04_RibbonSupplyMotorAdjustment(sbyte value) => SystemPageBuilder().Build(4, value);
        public static SlideEvoByteCommand SP05_Type1MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(5, value);
        public static SlideEvoByteCommand SP06_Type1ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(6, value);
        public static SlideEvoByteCommand SP07_Type2MonoRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(7, value);
        public static SlideEvoByteCommand SP08_Type2ColorRibbonHeatAdjustment(sbyte value) => SystemPageBuilder().Build(8, value);
        public static SlideEvoByteCommand SP09_NotUsed(sbyte value) => SystemPageBuilder().Build(9, value);
        public static SlideEvoByteCommand SP10_LowHeadPressureTofOffset(sbyte value) => SystemPageBuilder().Build(10, value);
        public static SlideEvoByteCommand SP11_LowHeadPressureHorizontalOffset(sbyte value) => SystemPageBuilder().Build(11, value);
        /// <summary>
        /// Unsigned single-byte fields run from 12 to 17, and SP18 and SP19 switch back to signed
        /// bytes.
        /// </summary>
        public static SlideEvoByteCommand SP12_DriverBlackHeatLevel(byte value) => SystemPageBuilder().Build(12, value);
        public static SlideEvoByteCommand SP13_DriverColorHeatLevel(byte value) => SystemPageBuilder().Build(13, value);
        public static SlideEvoByteCommand SP14_DriverRibbonType(byte value) => SystemPageBuilder().Build(14, value);
        public static SlideEvoByteCommand SP15_PrinterControlMode(byte value) => SystemPageBuilder().Build(15, value);
        public static SlideEvoByteCommand SP16_PufferDelayIn(byte value) => SystemPageBuilder().Build(16, value);
        public static SlideEvoByteCommand SP17_AirBurstPressureTarget(byte value) => SystemPageBuilder().Build(17, value);
        public static SlideEvoByteCommand SP18_HighHeadPressureTofOffset(sbyte value) => SystemPageBuilder().Build(18, value);
        public static SlideEvoByteCommand SP19_HighHeadPressureHorizontalOffset(sbyte value) => SystemPageBuilder().Build(19, value);

        /// <summary>
        /// Six bytes before the checksum: 0x1b, 0x52, c and three zeros, with no PadTo call.
        /// </summary>
        public static SlideEvoByteCommand PanelControlCommand(byte c) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x52, c, 0x00, 0x00, 0x00 }).ConcatChecksum());
        /// <summary>
        /// AppendMulti writes m after 0x1b, 0x53 in whatever byte order ByteSequence uses, and
        /// PadTo(7, 0) fills the rest.
        /// </summary>
        public static SlideEvoByteCommand PrefeedControlCommand(ushort m) => new SlideEvoByteCommand(new ByteSequence(
            new byte[] { 0x1b, 0x53 }).AppendMulti(m).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// Eight bytes before the checksum, one more than the system frames. They are 0x1b, 0x51,
        /// the fixed 0x16 and 0x01, then the four arguments in order, with no padding.
        /// </summary>
        public static SlideEvoByteCommand PrintHeader(
            byte mediaType,
            byte ribbonType,
            byte userBurnAdjustment,
            byte printSpeed) => new SlideEvoByteCommand(new ByteSequence(
                new byte[] { 0x1b, 0x51, 0x16, 0x01, mediaType, ribbonType, userBurnAdjustment, printSpeed }).ConcatChecksum());
        /// <summary>
        /// Same layout as NewST07_StoreNewMacAddress in LX910ByteCommand: 0x1b, 0x06, code 0x07,
        /// three octets and the fixed 0xa5, which makes 7 bytes with no padding.
        /// </summary>
        public static SlideEvoByteCommand ST07_MacAddressCommand(byte octet1, byte octet2, byte octet3)
        {
            return new SlideEvoByteCommand(new ByteSequence(
                new byte[] { 0x1b, 0x06, 0x07, octet1, octet2, octet3, 0xa5 }).ConcatChecksum());
        }
    }
}
