/*
 * Builds IP60 printer commands as checksummed byte frames that begin with the 27, 04 prefix held
 * in ToHC11. Each static factory appends an opcode and its arguments to that prefix, pads to seven
 * bytes where the arguments are shorter, and adds a checksum before passing the sequence to the
 * private constructor, so outside code gets instances only through these factories. The SP methods
 * send system-page writes through SystemPageBuilder, which is given C00_SystemPage as its frame
 * factory. GetBytes hands the stored sequence to the connection layer, and WasSent is left for the
 * sender to set.
 */
namespace Torlafen.Print.Printers.IP60Definitions
{
    using Connection;
    using PrinterDefinitions;
    using Utilities;

    /// <summary>
    /// This class enables reading/writing HC11 and STM32 system pages.
    /// Same framing as the LX910 commands: 1B 04 op args (zero padded to 7 bytes) checksum.
    /// </summary>
    public class IP60ByteCommand : IPrinterCommand
    {
        /// <summary>
        /// Shared prefix for every frame in this class; 27 is 0x1B, matching the 1B 04 framing
        /// given in the class summary.
        /// </summary>
        private static ByteSequence ToHC11 { get; } = new ByteSequence(27, 04);

        /// <summary>
        /// Private so that each instance carries a frame produced by one of the factories below.
        /// </summary>
        private IP60ByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }

        public ByteSequence Bytes { get; }

        public bool WasSent { get; set; }

        public byte[] GetBytes()
        {
            return Bytes.GetBytes();
        }

        // The following are factory methods for HC11 System Page commands
        public static IP60ByteCommand C00_SystemPage(byte offset, byte numberBytes,
                                                      byte byte1, byte byte2)
        {
            // Opcode 0 followed by offset, byte count and two data bytes gives 2 + 5 = 7 bytes, so
            // no padding is needed before the checksum.
            return new IP60ByteCommand(ToHC11.Append(0, offset, numberBytes, byte1, byte2).ConcatChecksum());
        }

        public static IP60ByteCommand C0C_SetUsbSerialNumber(byte ascii1, byte ascii2, byte ascii3) =>
            new IP60ByteCommand(ToHC11.Append(new byte[] { 0x0c, ascii1, ascii2, ascii3 }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// The eight-byte header is padded and checksummed on its own first, then
        /// StatusUtility.AppendFlashPageData receives it together with the data block and the same
        /// page address to form the full command.
        /// </summary>
        public static IP60ByteCommand C11_StoreFlashPageData(byte pageAddress, ByteSequence data) =>
            new IP60ByteCommand(StatusUtility.AppendFlashPageData(ToHC11.Append(new byte[] { 0x11, pageAddress }).PadTo(7, 0).ConcatChecksum(),
                data, pageAddress));
        public static IP60ByteCommand C12_RequestFlashPageData(byte pageAddress) =>
            new IP60ByteCommand(ToHC11.Append(new byte[] { 0x12, pageAddress }).PadTo(7, 0).ConcatChecksum());
        public static IP60ByteCommand C14_ClearThePrintAndPenChangeCounts() =>
            new IP60ByteCommand(ToHC11.Append(0x14).PadTo(7, 0).ConcatChecksum());
        public static IP60ByteCommand C15_RestoreFactoryDefaultsFromFlash() =>
            new IP60ByteCommand(ToHC11.Append(0x15).PadTo(7, 0).ConcatChecksum());
        public static IP60ByteCommand C16_SetFactoryDefaultsToFlash() =>
            new IP60ByteCommand(ToHC11.Append(0x16).PadTo(7, 0).ConcatChecksum());
        public static IP60ByteCommand C17_SetSystemModelAndOems(byte model, byte vendorOem, byte penOem1, byte penOem2) =>
            new IP60ByteCommand(ToHC11.Append(new byte[] { 0x17, model, vendorOem, penOem1, penOem2 }).PadTo(7, 0).ConcatChecksum());
        public static IP60ByteCommand C19_DoPaperOutCalibration() =>
            new IP60ByteCommand(ToHC11.Append(0x19).PadTo(7, 0).ConcatChecksum());
        public static IP60ByteCommand C23_SetKeyPressed(byte keyCode) =>
            new IP60ByteCommand(ToHC11.Append(new byte[] { 0x23, keyCode }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// As with C00, the prefix plus opcode 0x25 and four arguments already fill seven bytes, so
        /// this factory skips PadTo.
        /// </summary>
        public static IP60ByteCommand C25_DoFeedMovements(byte direction, byte speedSelect, byte distance1, byte distance2) =>
            new IP60ByteCommand(ToHC11.Append(new byte[] { 0x25, direction, speedSelect, distance1, distance2 }).ConcatChecksum());
        public static IP60ByteCommand C29_CarrierMechanismTestFunction() =>
            new IP60ByteCommand(ToHC11.Append(0x29).PadTo(7, 0).ConcatChecksum());
        public static IP60ByteCommand C2D_CutterTestFunction(byte cutterState) =>
            new IP60ByteCommand(ToHC11.Append(new byte[] { 0x2d, cutterState }).PadTo(7, 0).ConcatChecksum());
        public static IP60ByteCommand C30_FeedMechanismTestFunction() =>
            new IP60ByteCommand(ToHC11.Append(0x30).PadTo(7, 0).ConcatChecksum());

        /// <summary>
        /// System-page setters: the first Build argument is the page offset, and the parameter type
        /// (ushort, sbyte or byte) picks which Build overload runs, so changing a parameter type
        /// here changes how the value is encoded. For example SP13 takes a signed offset such as
        /// -3, while SP01 takes an unsigned two-byte distance.
        /// </summary>
        public static IP60ByteCommand SP01_FactoryTopOfFormDistance(ushort value) => SystemPageBuilder().Build(1, value);
        public static IP60ByteCommand SP03_FactoryHorizontalDistance(ushort value) => SystemPageBuilder().Build(3, value);
        public static IP60ByteCommand SP05_FactoryPresentDistance(ushort value) => SystemPageBuilder().Build(5, value);
        public static IP60ByteCommand SP07_FactoryCutterDistance(ushort value) => SystemPageBuilder().Build(7, value);
        public static IP60ByteCommand SP13_UserTopOfFormOffset(sbyte value) => SystemPageBuilder().Build(13, value);
        public static IP60ByteCommand SP14_UserHorizontalOffset(sbyte value) => SystemPageBuilder().Build(14, value);
        public static IP60ByteCommand SP15_UserPresentOffset(sbyte value) => SystemPageBuilder().Build(15, value);
        public static IP60ByteCommand SP16_UserCutterOffset(sbyte value) => SystemPageBuilder().Build(16, value);
        public static IP60ByteCommand SP19_PresentTime(byte value) => SystemPageBuilder().Build(19, value);
        public static IP60ByteCommand SP21_FeedForwardSpeedLimit(byte value) => SystemPageBuilder().Build(21, value);
        public static IP60ByteCommand SP22_FeedPrintSpeedLimit(byte value) => SystemPageBuilder().Build(22, value);
        public static IP60ByteCommand SP23_FeedReverseSpeedLimit(byte value) => SystemPageBuilder().Build(23, value);
        public static IP60ByteCommand SP26_NumberOfLabelsForPresentOnCount(byte value) => SystemPageBuilder().Build(26, value);
        public static IP60ByteCommand SP27_SystemModeControl(byte value) => SystemPageBuilder().Build(27, value);
        public static IP60ByteCommand SP29_HorizontalEdgeScanSkipCount(byte value) => SystemPageBuilder().Build(29, value);
        public static IP60ByteCommand SP30_MaximumLabelLengthForTofSearch(byte value) => SystemPageBuilder().Build(30, value);
        public static IP60ByteCommand SP32_PresentMode(byte value) => SystemPageBuilder().Build(32, value);
        public static IP60ByteCommand SP34_HorizontalLabelEdgeScanEnable(byte value) => SystemPageBuilder().Build(34, value);
        public static IP60ByteCommand SP36_PrintFeedRateAdjustment(sbyte value) => SystemPageBuilder().Build(36, value);
        public static IP60ByteCommand SP38_PageLengthVerticalFeedAdjustmentForContinuousFeed(sbyte value) => SystemPageBuilder().Build(38, value);
        public static IP60ByteCommand SP48_RollPullSpeed(byte value) => SystemPageBuilder().Build(48, value);

        /// <summary>
        /// Returns a new builder on each call, bound to C00_SystemPage so the frames it produces
        /// are IP60ByteCommand instances.
        /// </summary>
        public static SystemPageBuilder<IP60ByteCommand> SystemPageBuilder()
        {
            return new SystemPageBuilder<IP60ByteCommand>(C00_SystemPage);
        }
    }
}
