/*
 * Builds LX910ByteCommand values, each holding one byte frame, through static factory methods. A
 * frame starts with one of the three shared two-byte prefixes, then a command code and its
 * arguments. Shorter frames are padded with PadTo(7, 0), and most frames are closed with
 * ConcatChecksum. The SP methods do not assemble frames themselves: they call SystemPageBuilder,
 * which is bound to C00_SystemPage and produces a C00 frame for each setting. An instance only
 * stores its ByteSequence and hands out the raw bytes through GetBytes.
 */
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.LX910
{
    /// <summary>
    /// The only state is the get-only Bytes property, set once by the constructor.
    /// </summary>
    public class LX910ByteCommand : IPrinterCommand
    {
        /// <summary>
        /// Private, so instances come only from the factories below, and every frame has one of the
        /// layouts they build.
        /// </summary>
        private LX910ByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }

        /// <summary>
        /// Callers can read the ByteSequence itself instead of the array that GetBytes returns.
        /// </summary>
        public ByteSequence Bytes { get; }

        /// <summary>
        /// Delegates to ByteSequence.GetBytes, so the result is the stored frame, including the
        /// checksum where the factory added one.
        /// </summary>
        public byte[] GetBytes() => Bytes.GetBytes();

        /// <summary>
        /// Prefix 0x1B, 0x06, used only by NewST07_StoreNewMacAddress.
        /// </summary>
        private static ByteSequence NewStm { get; } = new ByteSequence(new byte[] { 0x1B, 0x06 });
        /// <summary>
        /// Prefix 0x1B, 0x04, used by every C-numbered command; the command code byte follows it at
        /// index 2.
        /// </summary>
        private static ByteSequence ToHC11 { get; } = new ByteSequence(new byte[] { 0x1B, 0x04 });
        /// <summary>
        /// Prefix 0x1B, 0x05, used by ST01 to ST03.
        /// </summary>
        private static ByteSequence ToSTM32 { get; } = new ByteSequence(new byte[] { 0x1B, 0x05 });

        #region System commands

        /// <summary>
        /// Raw system page write, and also the delegate that SystemPageBuilder calls. It is not
        /// padded because the 2 prefix bytes plus code 0x00, offset, count and two data bytes
        /// already make 7, the length the other commands reach with PadTo(7, 0). With only byte1
        /// and byte2, one frame carries at most two data bytes.
        /// </summary>
        public static LX910ByteCommand C00_SystemPage(byte offset, byte numberBytes, byte byte1, byte byte2) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x00, offset, numberBytes, byte1, byte2 }).ConcatChecksum());
        /// <summary>
        /// The usual argument-free layout is the prefix and code 0x01, filled with zeros to 1B 04
        /// 01 00 00 00 00 and then checksummed.
        /// </summary>
        public static LX910ByteCommand C01_FeedServoMotorTest() =>
            new LX910ByteCommand(ToHC11.Append(0x01).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C02_CarrierServoMotorTest() =>
            new LX910ByteCommand(ToHC11.Append(0x02).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// statusType sits at index 3, right after code 0x03, and indexes 4 to 6 are zero.
        /// </summary>
        public static LX910ByteCommand C03_RequestStatus(byte statusType) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x03, statusType }).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C05_ResetSystem() =>
            new LX910ByteCommand(ToHC11.Append(0x05).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C07_FirmwareUpdate(byte firmwareType, byte productCode) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x07, firmwareType, productCode }).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C08_CarrierMotorTest() =>
            new LX910ByteCommand(ToHC11.Append(0x08).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C09_MoveCarrierHome() =>
            new LX910ByteCommand(ToHC11.Append(0x09).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C0A_ToggleClampCutterPosition() =>
            new LX910ByteCommand(ToHC11.Append(0x0a).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C0B_ForcePaperEdgeCalibration() =>
            new LX910ByteCommand(ToHC11.Append(0x0b).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// With code 0x0c at index 2, the three bytes take indexes 3 to 5, leaving one zero pad
        /// byte at index 6.
        /// </summary>
        public static LX910ByteCommand C0C_SetUsbSerialNumber(byte ascii1, byte ascii2, byte ascii3) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x0c, ascii1, ascii2, ascii3 }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// Two stages: the 7-byte header with code 0x11 and pageAddress is checksummed first, and
        /// then StatusUtility.AppendFlashPageData adds data after it. pageAddress is passed to that
        /// helper as well.
        /// </summary>
        public static LX910ByteCommand C11_StoreFlashPageData(byte pageAddress, ByteSequence data) =>
            new LX910ByteCommand(StatusUtility.AppendFlashPageData(ToHC11.Append(new byte[] { 0x11, pageAddress }).PadTo(7, 0).ConcatChecksum(),
                data, pageAddress));
        /// <summary>
        /// Same header layout as C11, without the appended data.
        /// </summary>
        public static LX910ByteCommand C12_RequestFlashPageData(byte pageAddress) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x12, pageAddress }).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C14_ClearPrintAndPenChangeCounts() =>
            new LX910ByteCommand(ToHC11.Append(0x14).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C15_RestoreFactoryDefaults() =>
            new LX910ByteCommand(ToHC11.Append(0x15).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C16_SetFactoryDefaults() =>
            new LX910ByteCommand(ToHC11.Append(0x16).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// The four argument bytes after code 0x17 fill all 7 slots, so nothing is left to pad.
        /// </summary>
        public static LX910ByteCommand C17_SetSystemModelAndOems(byte model, byte vendorOem, byte penOem1, byte penOem2) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x17, model, vendorOem, penOem1, penOem2 }).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C19_CalibratePaperOut() =>
            new LX910ByteCommand(ToHC11.Append(0x19).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C1B_SetBidiValueForPen(byte bidiValue) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x1b, bidiValue }).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C20_ForcePenReadFunction() =>
            new LX910ByteCommand(ToHC11.Append(0x20).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// maintenanceFlag is the only argument, at index 3.
        /// </summary>
        public static LX910ByteCommand C21_SchedulePenMaintenance(byte maintenanceFlag) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x21, maintenanceFlag }).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C22_DoWipeMovements() =>
            new LX910ByteCommand(ToHC11.Append(0x22).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C23_SetKeyPressed(byte keyCode) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x23, keyCode }).PadTo(7, 0).ConcatChecksum());
        public static LX910ByteCommand C24_SetErrorCode(byte error1, byte error2, byte error3) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x24, error1, error2, error3 }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// Unpadded like C00: the prefix, code 0x25 and four arguments already make 7 bytes. The
        /// two distance bytes are given separately by the caller.
        /// </summary>
        public static LX910ByteCommand C25_DoFeedMovements(byte direction, byte speedSelect, byte distance1, byte distance2) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x25, direction, speedSelect, distance1, distance2 }).ConcatChecksum());
        //0x26 retired reserved for backward compatibility
        public static LX910ByteCommand C27_ForceLoopCalibration() =>
            new LX910ByteCommand(ToHC11.Append(0x27).PadTo(7, 0).ConcatChecksum());
        // 0x28 retired reserved for backward compatibility
        public static LX910ByteCommand C29_CarrierMotorTestFunction() =>
            new LX910ByteCommand(ToHC11.Append(0x29).PadTo(7, 0).ConcatChecksum());
        // 0x2A reserved for fluids
        // 0x2B fluids
        // 0x2C factory diagnostics
        public static LX910ByteCommand C2D_CutterTestFunction(byte cutterState) =>
            new LX910ByteCommand(ToHC11.Append(new byte[] { 0x2d, cutterState }).PadTo(7, 0).ConcatChecksum());
        // 0x2E, 0x2F SSI retired: reserved for backward compatibility
        public static LX910ByteCommand C30_FeedMechanismTestFunction() =>
            new LX910ByteCommand(ToHC11.Append(0x30).PadTo(7, 0).ConcatChecksum());
        #endregion

        #region STM32 commands
        /// <summary>
        /// Uses the NewStm prefix rather than ToSTM32. The three octets are followed by the fixed
        /// 0xa5, which makes 7 bytes with no padding.
        /// </summary>
        public static LX910ByteCommand NewST07_StoreNewMacAddress(byte octet4, byte octet5, byte octet6) =>
            new LX910ByteCommand(NewStm.Append(new byte[] { 0x07, octet4, octet5, octet6, 0xa5 })
                .ConcatChecksum());
        /// <summary>
        /// The four LED bytes after code 0x01 bring the frame to 7 bytes, so it is not padded.
        /// </summary>
        public static LX910ByteCommand ST01_SetFrontPanelLedState(byte powerLed, byte inkLed, byte paperLed, byte errorLed) =>
            new LX910ByteCommand(ToSTM32.Append(new byte[] { 0x01, powerLed, inkLed, paperLed, errorLed })
                .ConcatChecksum());
        public static LX910ByteCommand ST02_SetFanState(byte fanState) =>
            new LX910ByteCommand(ToSTM32.Append(new byte[] { 0x02, fanState }).PadTo(7, 0).ConcatChecksum());
        /// <summary>
        /// goToPosition sits at index 3, and the remaining bytes are zero padding.
        /// </summary>
        public static LX910ByteCommand ST03_SetWiperPosition(byte goToPosition) =>
            new LX910ByteCommand(ToSTM32.Append(new byte[] { 0x03, goToPosition }).PadTo(7, 0).ConcatChecksum());

        // 0x04 and 0x05 are retired STM system reset commands
        #endregion

        #region System page builder commands

        public static LX910ByteCommand SP01_FactoryTopOfFormDistance(ushort value) => SystemPageBuilder().Build(1, value);
        /// <summary>
        /// Offsets follow the field widths. A ushort takes two positions, so SP01 covers 1 and 2
        /// and the next field is SP03. Changing the type of a field shifts every offset after it.
        /// </summary>
        public static LX910ByteCommand SP03_FactoryHorizontalDistance(ushort value) => SystemPageBuilder().Build(3, value);
        public static LX910ByteCommand SP05_FactoryPresentDistance(ushort value) => SystemPageBuilder().Build(5, value);
        public static LX910ByteCommand SP07_FactoryCutterDistance(ushort value) => SystemPageBuilder().Build(7, value);
        public static LX910ByteCommand SP09_PenChangePosition(ushort value) => SystemPageBuilder().Build(9, value);
        public static LX910ByteCommand SP11_HorizontalEdgeScanOffset(ushort value) => SystemPageBuilder().Build(11, value);
        /// <summary>
        /// The sbyte fields take one position each, so 13 to 16 are consecutive. Build's overload
        /// is picked by the argument type.
        /// </summary>
        public static LX910ByteCommand SP13_UserTopOfFormOffset(sbyte value) => SystemPageBuilder().Build(13, value);
        public static LX910ByteCommand SP14_UserHorizontalOffset(sbyte value) => SystemPageBuilder().Build(14, value);
        public static LX910ByteCommand SP15_UserPresentOffset(sbyte value) => SystemPageBuilder().Build(15, value);
        public static LX910ByteCommand SP16_UserCutterOffset(sbyte value) => SystemPageBuilder().Build(16, value);
        /// <summary>
        /// A two-position field at 17 and 18, which puts SP19 at 19.
        /// </summary>
        public static LX910ByteCommand SP17_PenCapTimer(ushort value) => SystemPageBuilder().Build(17, value);
        public static LX910ByteCommand SP19_PresentTime(byte value) => SystemPageBuilder().Build(19, value);
        public static LX910ByteCommand SP20_PenIdleMaintenanceTimer(byte value) => SystemPageBuilder().Build(20, value);
        public static LX910ByteCommand SP21_FeedForwardSpeedLimit(byte value) => SystemPageBuilder().Build(21, value);
        public static LX910ByteCommand SP22_FeedPrintSpeedLimit(byte value) => SystemPageBuilder().Build(22, value);
        public static LX910ByteCommand SP23_FeedReverseSpeedLimit(byte value) => SystemPageBuilder().Build(23, value);
        /// <summary>
        /// Takes positions 24 and 25, so SP26 comes next.
        /// </summary>
        public static LX910ByteCommand SP24_OemIdForPensAllowed(ushort value) => SystemPageBuilder().Build(24, value);
        public static LX910ByteCommand SP26_NumberOfLabelsForPresentOnCount(byte value) => SystemPageBuilder().Build(26, value);
        public static LX910ByteCommand SP27_SystemModeControl(byte value) => SystemPageBuilder().Build(27, value);
        public static LX910ByteCommand SP28_CutterMarginForOverbleed(byte value) => SystemPageBuilder().Build(28, value);
        public static LX910ByteCommand SP29_HorizontalEdgeScanSkipCount(byte value) => SystemPageBuilder().Build(29, value);
        public static LX910ByteCommand SP30_MaximumLabelLengthForSearch(byte value) => SystemPageBuilder().Build(30, value);
        public static LX910ByteCommand SP31_NumberOfLabelsPerPenWipe(byte value) => SystemPageBuilder().Build(31, value);
        public static LX910ByteCommand SP32_PresentMode(byte value) => SystemPageBuilder().Build(32, value);
        public static LX910ByteCommand SP33_TopOfFormSensorMode(byte value) => SystemPageBuilder().Build(33, value);
        public static LX910ByteCommand SP34_HorizontalEdgeScanEnabled(byte value) => SystemPageBuilder().Build(34, value);
        public static LX910ByteCommand SP35_FanOnTime(byte value) => SystemPageBuilder().Build(35, value);
        public static LX910ByteCommand SP36_PrintFeedRateAdjustment(sbyte value) => SystemPageBuilder().Build(36, value);
        public static LX910ByteCommand SP37_PaperOutCheckDistance(byte value) => SystemPageBuilder().Build(37, value);
        public static LX910ByteCommand SP38_PageLengthVerticalFeedAdjustment(sbyte value) => SystemPageBuilder().Build(38, value);
        /// <summary>
        /// Four ushort thresholds sit at 39, 41, 43 and 45. SP47 starts after 45 and 46.
        /// </summary>
        public static LX910ByteCommand SP39_InkLowLevel0(ushort value) => SystemPageBuilder().Build(39, value);
        public static LX910ByteCommand SP41_InkLowLevel1(ushort value) => SystemPageBuilder().Build(41, value);
        public static LX910ByteCommand SP43_InkLowLevel2(ushort value) => SystemPageBuilder().Build(43, value);
        public static LX910ByteCommand SP45_InkLowLevel3(ushort value) => SystemPageBuilder().Build(45, value);
        public static LX910ByteCommand SP47_DryTime(byte value) => SystemPageBuilder().Build(47, value);
        public static LX910ByteCommand SP48_RollPullSpeed(byte value) => SystemPageBuilder().Build(48, value);

        /// <summary>
        /// Returns a new builder on each call. Because the constructor is private, the builder gets
        /// its results through the C00_SystemPage delegate, so every SP result above is a C00
        /// frame.
        /// </summary>
        public static SystemPageBuilder<LX910ByteCommand> SystemPageBuilder() => new SystemPageBuilder<LX910ByteCommand>(C00_SystemPage);

        #endregion
    }
}
