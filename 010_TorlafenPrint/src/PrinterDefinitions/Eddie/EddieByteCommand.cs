/*
 * Builds the byte frames sent to an Eddie printer, each held in an EddieByteCommand and returned
 * through IPrinterCommand.GetBytes. Most commands share one two-byte prefix, written either
 * through the ToHC11 property or as a literal array with the same two bytes, followed by an opcode
 * and its arguments. Frames shorter than seven bytes go through PadTo(7), and every frame is
 * closed with ConcatChecksum. NewST07 alone starts from a different prefix, and C11 attaches a
 * page payload after its checksummed header. System-page writes go through SystemPageBuilder into
 * C00_SystemPage.
 */
using System.Linq;
using System.Text;

namespace Torlafen.Print.PrinterDefinitions.Eddie
{
    /// <summary>
    /// Instances come only from the static factories below, because the constructor is private.
    /// </summary>
    public class EddieByteCommand : IPrinterCommand
    {
        #region Creation
        /// <summary>
        /// Stores the finished frame. No framing, padding or checksumming happens here.
        /// </summary>
        private EddieByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }
        #endregion

        #region Properties
        public ByteSequence Bytes { get; }
        #endregion

        #region Conversion
        /// <summary>
        /// Returns the stored frame's bytes, with the checksum and any C11 payload included.
        /// </summary>
        public byte[] GetBytes() => Bytes.GetBytes();
        #endregion

        #region Static Operations
        /// <summary>
        /// Shared prefix. The literal arrays in the other factories begin with the same two bytes,
        /// so both forms start their frames identically.
        /// </summary>
        private static ByteSequence ToHC11 { get; } = new ByteSequence(new byte[] { 0x1B, 0x04 });
        #endregion

        #region Commands
        /// <summary>
        /// Prefix, opcode 0x00 and four argument bytes make seven bytes, so there is no padding.
        /// Every SP method below is routed here through SystemPageBuilder.
        /// </summary>
        public static EddieByteCommand C00_SystemPage(byte offset, byte numberBytes, byte byte1, byte byte2) => 
            new EddieByteCommand(ToHC11.Append(new byte[] { 0x00, offset, numberBytes, byte1, byte2 }).ConcatChecksum());
        /// <summary>
        /// Argument-less commands carry only prefix and opcode, three bytes in all, and rely on
        /// PadTo(7) for the fixed length before the checksum.
        /// </summary>
        public static EddieByteCommand C01_FeedServoMotorTest() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x01 }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C02_CarrierServoMotorTest() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x02 }).PadTo(7).ConcatChecksum());
        /// <summary>
        /// tt is the single argument, at position four.
        /// </summary>
        public static EddieByteCommand C03_RequestStatus(byte tt) => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x03, tt }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C05_ResetTheSystem() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x05 }).PadTo(7).ConcatChecksum());
        /// <summary>
        /// bb and pc fill positions four and five, and PadTo(7) adds two bytes.
        /// </summary>
        public static EddieByteCommand C07_FirmwareUpdate(byte bb, byte pc) => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x07, bb, pc }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C08_MoveMediaToTofPosition() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x08 }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C09_CapThePenEndPenChange() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x09 }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C0A_MoveTrayUpDownTest() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x0A }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C0B_ToggleTrayUpDown() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x0B }).PadTo(7).ConcatChecksum());
        /// <summary>
        /// The three ASCII bytes fill positions four to six, and one padding byte follows.
        /// </summary>
        public static EddieByteCommand C0C_SetUsbSerialNumber(byte ascii1, byte ascii2, byte ascii3) => 
            new EddieByteCommand(ToHC11.Append(new byte[] { 0x0C, ascii1, ascii2, ascii3 }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C0D_ToggleTrayInOutOrMoveTo(byte tt) => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x0D, tt }).PadTo(7).ConcatChecksum());
        /// <summary>
        /// The seven-byte header holding pageAddress is checksummed first.
        /// StatusUtility.AppendFlashPageData then receives that header, the data and pageAddress a
        /// second time.
        /// </summary>
        public static EddieByteCommand C11_StoreFlashPageData(byte pageAddress, ByteSequence data) => 
            new EddieByteCommand(
                Utilities.StatusUtility.AppendFlashPageData(
                    ToHC11.Append(new byte[] { 0x11, pageAddress })
                    .PadTo(7)
                    .ConcatChecksum(),
                    data, pageAddress));
        public static EddieByteCommand C12_RequestFlashPageData(byte p) => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x12, p }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C14_ClearThePrintAndPenChangeCounts() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x14 }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C15_ResetFactoryDefaults() => new EddieByteCommand(ToHC11.Append(0x15).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C16_SetFactoryDefaults() => new EddieByteCommand(ToHC11.Append(0x16).PadTo(7).ConcatChecksum());
        /// <summary>
        /// Four argument bytes complete the seven-byte frame, so it is checksummed without padding.
        /// The pen OEM number arrives as the two separate bytes pp1 and pp2.
        /// </summary>
        public static EddieByteCommand C17_SetSystemModelAndOemNumber(byte mm, byte vv, byte pp1, byte pp2) =>
            new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x17, mm, vv, pp1, pp2 }).ConcatChecksum());

        public static EddieByteCommand C18_DoTocSensorTest() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x18 }).PadTo(7).ConcatChecksum());
        /// <summary>
        /// aa to dd fill positions four to seven, so the frame needs no padding.
        /// </summary>
        public static EddieByteCommand C1B_SetBidiValuesForPen(byte aa, byte bb, byte cc, byte dd) => 
            new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x1B, aa, bb, cc, dd }).ConcatChecksum());
        public static EddieByteCommand C20_ForcePenReadFunction() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x20 }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C21_SchedulePenMaintenance(byte xx) => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x21, xx }).PadTo(7).ConcatChecksum());
        /// <summary>
        /// The three error bytes take positions four to six, leaving one byte for PadTo(7).
        /// </summary>
        public static EddieByteCommand C24_SetErrorCode(byte ee1, byte ee2, byte ee3) => 
            new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x24, ee1, ee2, ee3 }).PadTo(7).ConcatChecksum());
        /// <summary>
        /// dd, ss and the two mm bytes complete seven bytes, so the frame goes straight to
        /// ConcatChecksum.
        /// </summary>
        public static EddieByteCommand C25_DoFeedMovements(byte dd, byte ss, byte mm1, byte mm2) =>
            new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x25, dd, ss, mm1, mm2 }).ConcatChecksum());
        public static EddieByteCommand C26_DoTrayRotation() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x26 }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C27_DoRotationCalibrationFunction() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x27 }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C28_MoveToPenWiperCleanPosition() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x28 }).PadTo(7).ConcatChecksum());

        /// <summary>
        /// Both C32 factories send opcode 0x32 and differ only in the fourth byte: 1 here and 0 in
        /// C32_ResetNoCookieCalibration.
        /// </summary>
        public static EddieByteCommand C32_DoNoCookieCalibration() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x32, 1 }).PadTo(7).ConcatChecksum());
        public static EddieByteCommand C32_ResetNoCookieCalibration() => new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x32, 0 }).PadTo(7).ConcatChecksum());

        /// <summary>
        /// The 0x1B, 0x06 prefix is built inline because this class has no property for it. Three
        /// octets plus the fixed 0xA5 make seven bytes, so there is no padding.
        /// </summary>
        public static EddieByteCommand NewST07_StoreNewMacAddress(byte octet4, byte octet5, byte octet6) =>
            new EddieByteCommand(new ByteSequence(new byte[] { 0x1B, 0x06 }).Append(new byte[] { 0x07, octet4, octet5, octet6, 0xA5 }).ConcatChecksum());

        #endregion

        #region System Pages
        /// <summary>
        /// SP numbers are the decimal page offsets: SP13 passes 0x0D and SP28 passes 0x1C. A ushort
        /// entry spans two offsets, so SP01 at 0x01 is followed by SP03 at 0x03.
        /// </summary>
        public static EddieByteCommand SP01_CookieTofDistance(ushort value) => SystemPageBuilder().Build(0x01, value);
        public static EddieByteCommand SP03_CookieTofDistanceHorizontalOffset(ushort value) => SystemPageBuilder().Build(0x03, value);
        public static EddieByteCommand SP07_ProductionTrayRotationPosition(ushort value) => SystemPageBuilder().Build(0x07, value);
        /// <summary>
        /// The user entries take an sbyte so negative values can be passed. How the signed value is
        /// laid into the C00 data bytes is decided by the Build overload.
        /// </summary>
        public static EddieByteCommand SP13_UserCookieTofDistance(sbyte value) => SystemPageBuilder().Build(0x0D, value);
        public static EddieByteCommand SP14_UserCookieTofDistanceHorizontalOffset(sbyte value) => SystemPageBuilder().Build(0x0E, value);
        public static EddieByteCommand SP16_UserRotationPosition(sbyte value) => SystemPageBuilder().Build(0x10, value);
        public static EddieByteCommand SP17_PenCapTimer(ushort value) => SystemPageBuilder().Build(0x11, value);
        public static EddieByteCommand SP20_PenIdleMaintenanceTimer(byte value) => SystemPageBuilder().Build(0x14, value);
        public static EddieByteCommand SP21_FeedForwardSpeedLimit(byte value) => SystemPageBuilder().Build(0x15, value);
        public static EddieByteCommand SP22_FeedPrintSpeedLimit(byte value) => SystemPageBuilder().Build(0x16, value);
        public static EddieByteCommand SP23_FeedReverseSpeedLimit(byte value) => SystemPageBuilder().Build(0x17, value);
        /// <summary>
        /// This ushort entry at 0x18 spans 0x18 and 0x19, so SP26 starts at 0x1A.
        /// </summary>
        public static EddieByteCommand SP24_OemIdForPensAllowed(ushort value) => SystemPageBuilder().Build(0x18, value);
        public static EddieByteCommand SP26_NumberOfPositionsOnRotationTray(byte value) => SystemPageBuilder().Build(0x1A, value);

        public static EddieByteCommand SP27_SystemModeControl(byte value) => SystemPageBuilder().Build(0x1B, value);

        public static EddieByteCommand SP28_CookieTrayLiftAdder(sbyte value) => SystemPageBuilder().Build(0x1C, value);

        public static EddieByteCommand SP29_UserCookiePauseCount(byte value) => SystemPageBuilder().Build(0x1D, value);
        public static EddieByteCommand SP31_NumberOfLabelsPerPenWipe(byte value) => SystemPageBuilder().Build(0x1F, value);
        public static EddieByteCommand SP34_HorizontalLabelEdgeScanEnable(byte value) => SystemPageBuilder().Build(0x22, value);
        public static EddieByteCommand SP35_FanOnTime(byte value) => SystemPageBuilder().Build(0x23, value);
        public static EddieByteCommand SP36_PrintFeedRateAdjustment(byte value) => SystemPageBuilder().Build(0x24, value);
        public static EddieByteCommand SP37_CabinetLedControl(byte value) => SystemPageBuilder().Build(0x25, value);
        public static EddieByteCommand SP38_PageLengthVerticalFeedAdjustment(byte value) => SystemPageBuilder().Build(0x26, value);
        /// <summary>
        /// The four ink-low levels are ushort entries two offsets apart: 0x27, 0x29, 0x2B and 0x2D.
        /// </summary>
        public static EddieByteCommand SP39_InkLowLevel0(ushort value) => SystemPageBuilder().Build(0x27, value);
        public static EddieByteCommand SP41_InkLowLevel1(ushort value) => SystemPageBuilder().Build(0x29, value);
        public static EddieByteCommand SP43_InkLowLevel2(ushort value) => SystemPageBuilder().Build(0x2B, value);
        public static EddieByteCommand SP45_InkLowLevel3(ushort value) => SystemPageBuilder().Build(0x2D, value);

        public static EddieByteCommand SP48_LedCabinetBlueIntensitySetting(byte value) => SystemPageBuilder().Build(0x30, value);
        public static EddieByteCommand SP49_LedCabinetGreenIntensitySetting(byte value) => SystemPageBuilder().Build(0x31, value);
        public static EddieByteCommand SP50_LedPowerIntensitySetting(byte value) => SystemPageBuilder().Build(0x32, value);
        public static EddieByteCommand SP51_LedPauseIntensitySetting(byte value) => SystemPageBuilder().Build(0x33, value);

        /// <summary>
        /// Each call returns a new builder bound to C00_SystemPage, which receives the four
        /// arguments the builder derives from an offset and value.
        /// </summary>
        public static SystemPageBuilder<EddieByteCommand> SystemPageBuilder() => new SystemPageBuilder<EddieByteCommand>(C00_SystemPage);
        #endregion
    }
}
