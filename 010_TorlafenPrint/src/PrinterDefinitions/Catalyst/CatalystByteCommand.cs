/*
 * Builds the byte frames sent to a Catalyst printer, each held in a CatalystByteCommand and handed
 * out through IPrinterCommand.GetBytes. Every factory starts from one of three shared two-byte
 * prefixes and appends an opcode and its arguments. Frames shorter than seven bytes are passed
 * through PadTo(7), and each frame is finished with ConcatChecksum. C11 also attaches a page
 * payload after that checksummed header. The SP methods build no frames of their own: each creates
 * a SystemPageBuilder around C00_SystemPage and gives it a page offset and value, so every
 * system-page write goes out as a C00 frame.
 */
using System.Linq;
using System.Text;

namespace Torlafen.Print.PrinterDefinitions.Catalyst
{
    /// <summary>
    /// Instances come only from the static factories in this class, because the constructor is
    /// private, so every CatalystByteCommand carries a sequence that one of those factories has
    /// already framed.
    /// </summary>
    public class CatalystByteCommand : IPrinterCommand
    {
        #region Creation
        /// <summary>
        /// Stores the sequence exactly as the factory produced it. Prefix, padding and checksum are
        /// all added by the calling factory before this point.
        /// </summary>
        private CatalystByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The complete frame, including the prefix, the checksum and, for C11, the appended page
        /// payload. It is read-only after construction.
        /// </summary>
        public ByteSequence Bytes { get; }
        #endregion

        #region Conversion
        /// <summary>
        /// Delegates to the stored ByteSequence, so the array holds exactly the bytes the factory
        /// assembled, with the checksum included.
        /// </summary>
        public byte[] GetBytes() => Bytes.GetBytes();
        #endregion

        #region Static Operations
        /// <summary>
        /// Prefix for nearly every command here, including every system-page write through C00.
        /// Because this single static instance starts many Append chains, it must stay unchanged by
        /// them, or later commands would carry bytes from earlier ones.
        /// </summary>
        private static ByteSequence ToHC11 { get; } = new ByteSequence(new byte[] { 0x1B, 0x04 });
        /// <summary>
        /// Prefix used only by the ST01, ST02 and ST03 commands.
        /// </summary>
        private static ByteSequence ToSTM32 { get; } = new ByteSequence(new byte[] { 0x1B, 0x05 });
        /// <summary>
        /// Prefix used only by NewST07_StoreNewMacAddress.
        /// </summary>
        private static ByteSequence NewSTM { get; } = new ByteSequence(new byte[] { 0x1B, 0x06 });
        #endregion

        #region Commands
        /// <summary>
        /// Two prefix bytes, opcode 0x00 and the four argument bytes already make seven bytes, so
        /// this frame skips PadTo. Every SP method ends here, with SystemPageBuilder supplying all
        /// four arguments from its offset and value.
        /// </summary>
        public static CatalystByteCommand C00_SystemPage(byte offset, byte numberBytes, byte byte1, byte byte2) =>
            new CatalystByteCommand(ToHC11.Append(new byte[] { 0x00, offset, numberBytes, byte1, byte2 }).ConcatChecksum());

        /// <summary>
        /// This is the pattern of the argument-less commands that follow. Prefix plus one opcode
        /// byte is three bytes, which PadTo(7) brings to the fixed seven-byte length. The checksum
        /// is appended only after that padding.
        /// </summary>
        public static CatalystByteCommand C01_FeedServoMotorTest() => new CatalystByteCommand(ToHC11.Append(1)
            .PadTo(7)
            .ConcatChecksum());

        public static CatalystByteCommand C02_CarrierServoMotorTest() => new CatalystByteCommand(ToHC11.Append(2)
            .PadTo(7)
            .ConcatChecksum());

        /// <summary>
        /// statusType becomes the fourth byte, and PadTo(7) supplies the remaining three positions.
        /// </summary>
        public static CatalystByteCommand C03_RequestStatus(byte statusType) => new CatalystByteCommand(ToHC11.Append(3)
            .Append(statusType)
            .PadTo(7)
            .ConcatChecksum());

        public static CatalystByteCommand C05_ResetSystem() => new CatalystByteCommand(ToHC11.Append(5)
            .PadTo(7)
            .ConcatChecksum());

        /// <summary>
        /// firmwareType and productCode fill positions four and five, leaving two positions for
        /// PadTo(7).
        /// </summary>
        public static CatalystByteCommand C07_FirmwareUpdate(byte firmwareType, byte productCode) => new CatalystByteCommand(ToHC11.Append(7)
            .Append(firmwareType)
            .Append(productCode)
            .PadTo(7)
            .ConcatChecksum());

        public static CatalystByteCommand C08_CarrierMotorTest() => new CatalystByteCommand(ToHC11.Append(8)
            .PadTo(7)
            .ConcatChecksum());

        public static CatalystByteCommand C09_MoveCarrierHome() => new CatalystByteCommand(ToHC11.Append(9)
            .PadTo(7)
            .ConcatChecksum());

        public static CatalystByteCommand C0A_TestFeedMotor() => new CatalystByteCommand(ToHC11.Append(10)
            .PadTo(7)
            .ConcatChecksum());

        public static CatalystByteCommand C0B_ForcePaperEdgeCalibration() => new CatalystByteCommand(ToHC11.Append(11)
            .PadTo(7)
            .ConcatChecksum());

        /// <summary>
        /// The three ASCII bytes fill positions four to six, so PadTo(7) adds a single byte.
        /// </summary>
        public static CatalystByteCommand C0C_SetUsbSerialNumber(byte ascii1, byte ascii2, byte ascii3) =>
            new CatalystByteCommand(ToHC11.Append(new byte[] { 0x0C, ascii1, ascii2, ascii3 })
                .PadTo(7)
                .ConcatChecksum());

        // Used for both flash writes (F00 - FFF) as well as configuration writes (X00 - XFF)
        public static CatalystByteCommand C11_StoreFlashPageData(byte pageAddress, ByteSequence data) =>
            new CatalystByteCommand(
                Utilities.StatusUtility.AppendFlashPageData(
                    ToHC11.Append(new byte[] { 0x11, pageAddress })
                    .PadTo(7)
                    .ConcatChecksum(),
                    data, pageAddress));


        // Used for both flash reads (F00 - FFF) as well as configuration reads (X00 - XFF)
        public static CatalystByteCommand C12_RequestFlashPageData(byte pageAddress) => 
            new CatalystByteCommand(ToHC11.Append(new byte[] { 0x12, pageAddress })
                .PadTo(7)
                .ConcatChecksum());

        /// <summary>
        /// Sends opcode 0x14 followed only by padding. C14_ClearPrintAndPenChangeCounts uses the
        /// same opcode, so the device can tell the two frames apart only by the four bytes after
        /// the opcode.
        /// </summary>
        public static CatalystByteCommand C14_ClearCutterCounter()
            => new CatalystByteCommand(ToHC11
                .Append(0x14)
                .PadTo(7)
                .ConcatChecksum());

        /// <summary>
        /// The four fixed bytes after the opcode bring the frame to seven bytes, so it goes
        /// straight to ConcatChecksum without PadTo.
        /// </summary>
        public static CatalystByteCommand C14_ClearPrintAndPenChangeCounts()
            => new CatalystByteCommand(ToHC11
                .Append(0x14, 0xAA, 0xBB, 0xCC, 0xDD)
                .ConcatChecksum());

        public static CatalystByteCommand C15_RestoreFactoryDefaults()
            => new CatalystByteCommand(ToHC11
                .Append(0x15)
                .PadTo(7)
                .ConcatChecksum());

        public static CatalystByteCommand C16_SetFactoryDefaults() => new CatalystByteCommand(ToHC11.Append(0x16)
            .PadTo(7)
            .ConcatChecksum());

        /// <summary>
        /// Opcode plus four argument bytes on the two-byte prefix already total seven bytes before
        /// PadTo(7) is applied.
        /// </summary>
        public static CatalystByteCommand C17_SetSystemModelAndOems(byte model, byte vendorOem, byte penOem1, byte penOem2) =>
            new CatalystByteCommand(ToHC11.Append(0x17)
                .Append(model)
                .Append(vendorOem)
                .Append(penOem1)
                .Append(penOem2)
                .PadTo(7)
                .ConcatChecksum());

        public static CatalystByteCommand C19_CalibratePaperOut()
            => new CatalystByteCommand(ToHC11.Append(0x19).PadTo(7).ConcatChecksum());

        public static CatalystByteCommand C1B_ForceLaserCalibration()
            => new CatalystByteCommand(ToHC11.Append(0x1B).PadTo(7).ConcatChecksum());

        /// <summary>
        /// Opcode and mediaOem are appended in one call, giving four bytes that PadTo(7) extends.
        /// </summary>
        public static CatalystByteCommand C1C_SetMediaOemNumber(byte mediaOem)
            => new CatalystByteCommand(ToHC11.Append(0x1C, mediaOem).PadTo(7).ConcatChecksum());

        /// <summary>
        /// Built on the ToHC11 prefix, like C12, with opcode 0x22 followed by the page address and
        /// padding.
        /// </summary>
        public static CatalystByteCommand C22_RequestFlashPageDataForSTMicro(byte pageAddress)
            => new CatalystByteCommand(ToHC11.Append(0x22, pageAddress).PadTo(7).ConcatChecksum());

        /// <summary>
        /// keyCode is the only argument byte, at position four.
        /// </summary>
        public static CatalystByteCommand C23_SetKeyPressed(byte keyCode)
            => new CatalystByteCommand(ToHC11.Append(0x23, keyCode).PadTo(7).ConcatChecksum());

        /// <summary>
        /// The three error bytes occupy positions four to six, and one padding byte follows.
        /// </summary>
        public static CatalystByteCommand C24_SetErrorCode(byte error1, byte error2, byte error3)
            => new CatalystByteCommand(ToHC11.Append(0x24, error1, error2, error3).PadTo(7).ConcatChecksum());

        /// <summary>
        /// direction, speedSelect and the two distance bytes complete a seven-byte frame, so there
        /// is no padding. The caller must supply the distance already split into distance1 and
        /// distance2.
        /// </summary>
        public static CatalystByteCommand C25_DoFeedMovements(byte direction, byte speedSelect, byte distance1, byte distance2)
            => new CatalystByteCommand(ToHC11.Append(0x25, direction, speedSelect, distance1, distance2).ConcatChecksum());

        public static CatalystByteCommand C29_CarrierMotorTestFunction() => new CatalystByteCommand(ToHC11.Append(0x29).PadTo(7).ConcatChecksum());

        public static CatalystByteCommand C2A_KnifeDownCalibrationFunction() => new CatalystByteCommand(ToHC11.Append(0x2A).PadTo(7).ConcatChecksum());

        public static CatalystByteCommand C2B_ToggleAttachSolenoid() => new CatalystByteCommand(ToHC11.Append(0x2B).PadTo(7).ConcatChecksum());

        public static CatalystByteCommand C2C_LaserFrontTest() => new CatalystByteCommand(ToHC11.Append(0x2C).PadTo(7).ConcatChecksum());

        /// <summary>
        /// cutterState is the only argument byte.
        /// </summary>
        public static CatalystByteCommand C2D_CutterTestFunction(byte cutterState) => new CatalystByteCommand(ToHC11.Append(0x2D, cutterState).PadTo(7).ConcatChecksum());

        /// <summary>
        /// pwmToSet and onTime occupy positions four and five.
        /// </summary>
        public static CatalystByteCommand C2E_KnifeDownTestAndCalibration(byte pwmToSet, byte onTime) =>
            new CatalystByteCommand(ToHC11.Append(0x2E, pwmToSet, onTime).PadTo(7).ConcatChecksum());

        public static CatalystByteCommand C2F_TurnOnAttachSolenoid() => new CatalystByteCommand(ToHC11.Append(0x2F).PadTo(7).ConcatChecksum());

        public static CatalystByteCommand C30_FeedMechanismTestFunction() => new CatalystByteCommand(ToHC11.Append(0x30).PadTo(7).ConcatChecksum());

        /// <summary>
        /// Uses the NewSTM prefix. Only octets four to six are sent, followed by a fixed 0xA5 byte,
        /// which makes seven bytes, so no padding is applied before the checksum.
        /// </summary>
        public static CatalystByteCommand NewST07_StoreNewMacAddress(byte octet4, byte octet5, byte octet6) =>
            new CatalystByteCommand(NewSTM.Append(new byte[] { 0x07, octet4, octet5, octet6, 0xA5 }).ConcatChecksum());

        /// <summary>
        /// The four LED state bytes after opcode 0x01 make seven bytes, so unlike ST02 and ST03
        /// this command skips PadTo.
        /// </summary>
        public static CatalystByteCommand ST01_SetFrontPanelLedState(byte powerLed, byte inkLed, byte paperLed, byte errorLed)
            => new CatalystByteCommand(ToSTM32.Append(0x01, powerLed, inkLed, paperLed, errorLed).ConcatChecksum());
        public static CatalystByteCommand ST02_SetFanState(byte fanState)
            => new CatalystByteCommand(ToSTM32.Append(0x02, fanState).PadTo(7).ConcatChecksum());
        /// <summary>
        /// goToPosition and the two position bytes fill positions four to six, and one padding byte
        /// follows.
        /// </summary>
        public static CatalystByteCommand ST03_SetWiperPosition(byte goToPosition, byte positionData1, byte positionData2)
            => new CatalystByteCommand(ToSTM32.Append(0x03, goToPosition, positionData1, positionData2).PadTo(7).ConcatChecksum());
        #endregion // Commands

        #region System Pages
        /// <summary>
        /// Each SP number is the decimal form of the offset passed to Build: SP11 passes 0x0B (11)
        /// and SP75 passes 0x4B (75). A ushort entry spans two offsets, so SP01 at 0x01 is followed
        /// by SP03 at 0x03.
        /// </summary>
        public static CatalystByteCommand SP01_FactoryTopOfFormDistance(ushort value) => SystemPageBuilder().Build(0x01, value);
        public static CatalystByteCommand SP03_FactoryHorizontalDistance(ushort value) => SystemPageBuilder().Build(0x03, value);
        public static CatalystByteCommand SP05_FactoryDieCutCutterDistance(ushort value) => SystemPageBuilder().Build(0x05, value);
        public static CatalystByteCommand SP07_FactoryCutterDistance(ushort value) => SystemPageBuilder().Build(0x07, value);
        /// <summary>
        /// The user offset entries take an sbyte so negative adjustments can be passed. How the
        /// signed value is laid into the C00 data bytes is decided by the Build overload.
        /// </summary>
        public static CatalystByteCommand SP11_UserTopOfFormOffset(sbyte value) => SystemPageBuilder().Build(0x0B, value);
        public static CatalystByteCommand SP12_UserHorizontalOffset(sbyte value) => SystemPageBuilder().Build(0x0C, value);
        public static CatalystByteCommand SP13_UserDieCutCutterOffset(sbyte value) => SystemPageBuilder().Build(0x0D, value);
        public static CatalystByteCommand SP14_UserCutterOffset(sbyte value) => SystemPageBuilder().Build(0x0E, value);
        public static CatalystByteCommand SP15_PresentTime(byte value) => SystemPageBuilder().Build(0x0F, value);
        public static CatalystByteCommand SP16_FeedForwardSpeedLimit(byte value) => SystemPageBuilder().Build(0x10, value);
        public static CatalystByteCommand SP17_FeedPrintSpeedLimit(byte value) => SystemPageBuilder().Build(0x11, value);
        public static CatalystByteCommand SP18_FeedReverseSpeedLimit(byte value) => SystemPageBuilder().Build(0x12, value);
        public static CatalystByteCommand SP19_FeedRollPullingSpeed(byte value) => SystemPageBuilder().Build(0x13, value);
        public static CatalystByteCommand SP20_OemIdForMediaAllowed(byte value) => SystemPageBuilder().Build(0x14, value);

        public static CatalystByteCommand SP22_PresentCount(byte value) => SystemPageBuilder().Build(0x16, value);

        public static CatalystByteCommand SP23_SystemModeControl(byte value) => SystemPageBuilder().Build(0x17, value);

        public static CatalystByteCommand SP25_MaximumLabelLengthForTopOfFormSearch(byte value) => SystemPageBuilder().Build(0x19, value);
        public static CatalystByteCommand SP26_LaserBiDiOffset(byte value) => SystemPageBuilder().Build(0x1A, value);
        public static CatalystByteCommand SP27_PresentMode(byte value) => SystemPageBuilder().Build(0x1B, value);
        public static CatalystByteCommand SP28_TopOfFormSensorMode(byte value) => SystemPageBuilder().Build(0x1C, value);
        public static CatalystByteCommand SP29_FanOnTime(byte value) => SystemPageBuilder().Build(0x1D, value);
        public static CatalystByteCommand SP30_PrintFeedRateAdjustment(sbyte value) => SystemPageBuilder().Build(0x1E, value);
        public static CatalystByteCommand SP31_PaperOutCheckDistance(byte value) => SystemPageBuilder().Build(0x1F, value);
        public static CatalystByteCommand SP32_PageLengthVerticalFeedAdjustment(sbyte value) => SystemPageBuilder().Build(0x20, value);
        public static CatalystByteCommand SP33_KnifePressureLevel(byte value) => SystemPageBuilder().Build(0x21, value);
        public static CatalystByteCommand SP34_RightToLeftPressureOffset(sbyte value) => SystemPageBuilder().Build(0x22, value);
        public static CatalystByteCommand SP35_LeftToRightPressureOffset(sbyte value) => SystemPageBuilder().Build(0x23, value);
        public static CatalystByteCommand SP36_ForwardPressureOffset(sbyte value) => SystemPageBuilder().Build(0x24, value);
        public static CatalystByteCommand SP37_ReversePressureOffset(sbyte value) => SystemPageBuilder().Build(0x25, value);
        public static CatalystByteCommand SP38_HpglHorizontalOffset(sbyte value) => SystemPageBuilder().Build(0x26, value);
        public static CatalystByteCommand SP39_HpglVerticalOffset(sbyte value) => SystemPageBuilder().Build(0x27, value);
        public static CatalystByteCommand SP40_LabelGapAdder(byte value) => SystemPageBuilder().Build(0x28, value);
        public static CatalystByteCommand SP41_FactoryXyLengthAdjustmentFactor(sbyte value) => SystemPageBuilder().Build(0x29, value);
        public static CatalystByteCommand SP42_FeedCuttingSpeed(byte value) => SystemPageBuilder().Build(0x2A, value);
        public static CatalystByteCommand SP43_CarrierCuttingSpeed(byte value) => SystemPageBuilder().Build(0x2B, value);
        public static CatalystByteCommand SP44_UserKnifePressureOffset(sbyte value) => SystemPageBuilder().Build(0x2C, value);
        public static CatalystByteCommand SP45_UserDieCutHorizontalOffset(sbyte value) => SystemPageBuilder().Build(0x2D, value);
        /// <summary>
        /// This ushort entry at 0x2E spans 0x2E and 0x2F, which is why the next entry, SP48, starts
        /// at 0x30.
        /// </summary>
        public static CatalystByteCommand SP46_FactoryDieCutHorizontalDistance(ushort value) => SystemPageBuilder().Build(0x2E, value);
        public static CatalystByteCommand SP48_UserXyLengthAdjustmentFactor(sbyte value) => SystemPageBuilder().Build(0x30, value);
        public static CatalystByteCommand SP49_CarrierPrintSpeed(byte value) => SystemPageBuilder().Build(0x31, value);
        public static CatalystByteCommand SP50_CarrierHomingSpeed(byte value) => SystemPageBuilder().Build(0x32, value);
        public static CatalystByteCommand SP51_LaserDotDelayTiming(byte value) => SystemPageBuilder().Build(0x33, value);
        public static CatalystByteCommand SP59_LaserOnTime(byte value) => SystemPageBuilder().Build(0x3B, value);
        public static CatalystByteCommand SP60_LaserPower(byte value) => SystemPageBuilder().Build(0x3C, value);
        /// <summary>
        /// This ushort entry spans 0x3D and 0x3E, so SP63 begins at 0x3F. SP63 in turn spans up to
        /// 0x40, placing SP65 at 0x41.
        /// </summary>
        public static CatalystByteCommand SP61_LaserBankAAssignments(ushort value) => SystemPageBuilder().Build(0x3D, value);
        public static CatalystByteCommand SP63_LaserBankBAssignments(ushort value) => SystemPageBuilder().Build(0x3F, value);
        public static CatalystByteCommand SP65_LaserCountOverride(byte value) => SystemPageBuilder().Build(0x41, value);
        public static CatalystByteCommand SP66_TargetCurrentForLaserCalibration(byte value) => SystemPageBuilder().Build(0x42, value);
        /// <summary>
        /// These two-byte entries pass both bytes separately instead of a ushort. Each spans two
        /// offsets, hence the steps 0x43, 0x45, 0x47 and 0x49, followed by SP75 at 0x4B.
        /// </summary>
        public static CatalystByteCommand SP67_LaserOnTimeAdjustment(byte value1, byte value2) => SystemPageBuilder().Build(0x43, value1, value2);
        public static CatalystByteCommand SP69_LaserOnTimeAdjustment(byte value1, byte value2) => SystemPageBuilder().Build(0x45, value1, value2);
        public static CatalystByteCommand SP71_LaserOnTimeAdjustment(byte value1, byte value2) => SystemPageBuilder().Build(0x47, value1, value2);
        public static CatalystByteCommand SP73_LaserOnTimeAdjustment(byte value1, byte value2) => SystemPageBuilder().Build(0x49, value1, value2);
        public static CatalystByteCommand SP75_BrownOutVoltageLevel(byte value) => SystemPageBuilder().Build(0x4B, value);

        /// <summary>
        /// Returns a new builder on every call, bound to C00_SystemPage as the method that turns
        /// its arguments into the final command. Because it is public, callers can also build
        /// writes for offsets that have no SP method here.
        /// </summary>
        public static SystemPageBuilder<CatalystByteCommand> SystemPageBuilder() => new SystemPageBuilder<CatalystByteCommand>(C00_SystemPage);
        #endregion
    }
}
