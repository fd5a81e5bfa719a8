using Torlafen.Print.Utilities;
using System.Linq;

namespace Torlafen.Print.PrinterDefinitions.LX610
{
    public class LX610ByteCommand : IPrinterCommand
    {
        static private ByteSequence ToHC11 { get; } = new ByteSequence(0x1B, 0x04);

        public ByteSequence Bytes { get; }

        private LX610ByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }
        public byte[] GetBytes() => Bytes.GetBytes();

        #region Low-level commands

        /// <summary>
        /// 0x00 Common command
        /// </summary>
        public static LX610ByteCommand C00_SystemPage(byte offset, byte numberBytes, byte byte1, byte byte2)
        {
            return new LX610ByteCommand(ToHC11.Append(0x00, offset, numberBytes, byte1, byte2).ConcatChecksum());
        }

        /// <summary>
        /// 0x01 Feeder motor test
        /// </summary>
        public static LX610ByteCommand C01_FeedServoMotorTest()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x01).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x02 Carrier motor test
        /// </summary>
        public static LX610ByteCommand C02_CarrierServoMotorTest()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x02).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x03 HOST command, request status
        /// </summary>
        public static LX610ByteCommand C03_RequestStatus(byte tt)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x03, tt).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x05 Reset the LX610 Print System
        /// </summary>
        public static LX610ByteCommand C05_ResetTheSystem()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x05).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        ///  0x07 Firmware upgrade
        /// </summary>
        public static LX610ByteCommand C07_FirmwareUpdate()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x07).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        ///  0x08 Carrier motor test-Non-Servo move
        /// </summary>
        public static LX610ByteCommand C08_CarrierMotorTestNonServoMove()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x08).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        ///  0x09 Cap the pen- End Pen change
        /// </summary>
        public static LX610ByteCommand C09_CapThePENEndPenChange()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x09).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x0A Toggle Clamp-Cutter position
        /// </summary>
        public static LX610ByteCommand C0A_ToggleClampCutterPosition()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x0A).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x0B Force paper edge calibration
        /// </summary>
        public static LX610ByteCommand C0B_ForcePaperEdgeCalibration()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x0B).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        ///  0x0C Set USB Serial for Enumeration
        /// </summary>
        public static LX610ByteCommand C0C_SetUSBSerialForEnumeration(byte s1, byte s2, byte s3)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x0C, s1, s2, s3).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        ///  0x0D GoToPenChangePosition
        /// </summary>
        public static LX610ByteCommand C0D_GoToPenChangePosition()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x0D).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x11 Store FLASH page data
        /// </summary>
        public static LX610ByteCommand C11_StoreFlashPageData(byte pageAddress, ByteSequence data)
        {
            return new LX610ByteCommand(ToHC11
                .Append(0x11, pageAddress).PadTo(7, 0x00)
                .ConcatChecksum()
                .AppendFlashPageData(data, pageAddress));
        }

        /// <summary>
        /// 0x12 Request FLASH page data
        /// </summary>
        public static LX610ByteCommand C12_RequestFLASHPageData(byte p)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x12, p)
                .PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x14 Clear the Pizza Wheel Cutter Clean Counter(Tt=0x14)
        /// </summary>
        public static LX610ByteCommand C14_ClearThePizzaWheelCutterCleanCounter()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x14).PadTo(7, 0x00).ConcatChecksum());
        }
        /// <summary>
        /// 0x14 Clear the Print-And-Pen-Change Counts(Tt=0x14, Cc=0xAA)
        /// </summary>
        public static LX610ByteCommand C14_ClearThePrintAndPenChangeCounts()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x14, 0xAA, 0xBB, 0xCC, 0xDD).ConcatChecksum());
        }

        /// <summary>
        ///  0x15 RestoreFactoryDefaultsFromFLASH
        /// </summary>
        public static LX610ByteCommand C15_RestoreFactoryDefaultsFromFlash()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x15).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x16 Set Factory Defaults to FLASH
        /// </summary>
        public static LX610ByteCommand C16_SetFactoryDefaultsToFlash()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x16).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        ///  0x17 Set System Model and OEMS
        /// </summary>
        public static LX610ByteCommand C17_SetSystemModelAndOEMS(byte m, byte v, byte p1, byte p2)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x17, m, v, p1, p2).ConcatChecksum());
        }

        /// <summary>
        /// 0x19 Paper-Out Cal
        /// </summary>
        public static LX610ByteCommand C19_DoPaperOutCalibration()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x19).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x1B Set BiDi(Multiply) values for Pen
        /// </summary>
        public static LX610ByteCommand C1B_SetBidiValuesForPen(byte aa, byte bb, byte cc, byte dd)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x1B, aa, bb, cc, dd).ConcatChecksum());
        }

        /// <summary>
        ///  0x1C Set the Media OEM Number
        /// </summary>
        public static LX610ByteCommand C1C_SetMediaOEMNumber(byte m)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x1C, m).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        ///  0x20 Pen Read-Force Pen Read Function
        /// </summary>
        public static LX610ByteCommand C20_ForcePenReadFunction()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x20).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x21 Pen Maintenance
        /// </summary>
        public static LX610ByteCommand C21_SchedulePenMaintenance(byte xx)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x21, xx).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        ///  0x22 Request FLASH page data for STMicroSystem (NO OUTPUT to PC)
        /// </summary>
        public static LX610ByteCommand C22_RequestFLASHPageDataForSTMicroSystemNoOutputToPC(byte p)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x22, p).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x23 Set Key Pressed
        /// </summary>
        public static LX610ByteCommand C23_SetKeyPressed(byte kk)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x23, kk).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        ///  0x24 Set Error Code
        /// </summary>
        public static LX610ByteCommand C24_SetErrorCode(byte ee)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x24, ee, 0xEE, 0xEE).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x25 Feed Movement Miscellaneous
        /// </summary>
        public static LX610ByteCommand C25_DoFeedMovements(byte dd, byte ss, byte mm1, byte mm2)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x25, dd, ss, mm1, mm2).ConcatChecksum());
        }

        /// <summary>
        ///  0x29 Carrier-Mechanism test function
        /// </summary>
        public static LX610ByteCommand C29_CarrierMechanismTestFunction()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x29).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x2D- Cutter test function
        /// </summary>
        public static LX610ByteCommand C2D_CutterTestFunction(byte xx)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x2D, xx).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        ///  0x2E Knife-DOWN test and calibration
        /// </summary>
        public static LX610ByteCommand C2E_KnifeDOWNTestAndCalibration(byte ee, byte pw, byte tt)
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x2E, ee, pw, tt).PadTo(7, 0x00).ConcatChecksum());
        }

        /// <summary>
        /// 0x30 Feed-Mechanism test function
        /// </summary>
        public static LX610ByteCommand C30_FeedMechanismTestFunction()
        {
            return new LX610ByteCommand(new ByteSequence(0x1B, 0x04, 0x30).PadTo(7, 0x00).ConcatChecksum());
        }

        #endregion

        #region System Pages (named with SP label)

        /// <summary>
        /// SP 01 (0x01) Mode 2 Time-of-flight Distance (fractional inches CH11) (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP01_Mode2TofDistance(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x01, value);
        }

        /// <summary>
        /// SP 03 (0x03) Mode 1 Cutter & Print start to end of Label (since <= v6.26) (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP03_Mode1HorizontalOffset(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x03, value);
        }

        /// <summary>
        /// SP 05 (0x05) Mode 2 Cutter distance to top-of-label (fractional inches CH11) (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP05_Mode2CutterDistance(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x05, value);
        }

        /// <summary>
        /// SP 07 (0x07) Mode 1 Cutter distance to top-of-label (fractional inches CH11) (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP07_Mode1CutterDistance(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x07, value);
        }

        /// <summary>
        /// SP 09 (0x09) Lamination present location adder (hundredth's of an inch CH01) (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP09_LaminationPresentDistanceAdder(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x09, value);
        }

        /// <summary>
        /// SP 11 (0x0B) Horizontal edge scan count (since <= FW v6.26) second always (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP11_HorizontalEdgeScanOffset(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x0B, value);
        }

        /// <summary>
        /// SP 13 (0x0D) Mode 1 User-offset for Top-of-label (ticks units* CH24) (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP13_Mode2UserTofOffset(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x0D, value);
        }

        /// <summary>
        /// SP 14 (0x0E) Mode 1 user-offset cut after print start (CH06) [White roll INKJET only] (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP14_Mode1UserHorizontalOffset(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x0E, value);
        }

        /// <summary>
        /// SP 15 (0x0F) Mode 2 user-offset for Top-of-Label (ticks units* CH22) (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP15_Mode2UserCutterOffset(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x0F, value);
        }

        /// <summary>
        /// SP 16 (0x10) Mode 1 user-offset cut after end of label (CH06) [White roll INKJET only] (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP16_Mode1UserCutterOffset(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x10, value);
        }

        /// <summary>
        /// SP 17 (0x11) Pen-Cap Timer (CH60) (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP17_PenCapTimer(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x11, value);
        }

        /// <summary>
        /// SP 19 (0x13) Label Present Time (CH08, 10.24sec, 0x00=256 sec)(unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP19_PresentTime(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x13, value);
        }

        /// <summary>
        /// SP 20 (0x14) Pen Idle Maintenance Timer (CH07 (was CH08))(unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP20_PenIdleMaintenanceTimer(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x14, value);
        }

        /// <summary>
        /// SP 21 (0x15) Feed Forward Speed Limit (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP21_FeedForwardSpeedLimit(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x15, value);
        }

        /// <summary>
        /// SP 22 (0x16) Feed Print Speed Limit (inch/sec, CH16) (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP22_FeedPrintSpeedLimit(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x16, value);
        }

        /// <summary>
        /// SP 23 (0x17) Feed Reverse Speed Limit (inch/sec, CH59) (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP23_FeedReverseSpeedLimit(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x17, value);
        }

        /// <summary>
        /// SP 24 (0x18) OEM ID of pens used (2 CH02) 16x OEMS and 1x Generic (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP24_OemIdForPensAllowed(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x18, value);
        }

        /// <summary>
        /// SP 26 (0x1A) Number of Labels for present_on count (CH09) (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP26_NumberOfLabelsForPresentOnCount(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x1A, value);
        }

        /// <summary>
        /// SP 27) System-Mode Control (single byte)
        /// </summary>
        public static LX610ByteCommand SP27_SystemModeControl(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x1B, value);
        }

        /// <summary>
        /// SP 28) Cutter margin for over bleed cutting when "over printing option" (added CH (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP28_CutterMarginForOverBleedCutting(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x1C, value);
        }

        /// <summary>
        /// SP29- 29 (0x1D) Horizontal edge scan skip count   (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP29_HorizontalEdgeScanSkipCount(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x1D, value);
        }

        /// <summary>
        /// SP 30 (0x1E) Maximum Label Length for ToF Search   (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP30_MaximumLabelLengthForTofSearch(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x1E, value);
        }

        /// <summary>
        /// SP 31 (0x1F) Number of labels per pen wipe   (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP31_NumberOfLabelsPerPenWipe(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x1F, value);
        }

        /// <summary>
        /// SP 32 (0x20) Present Mode (mode of operation for laminate and labels present) [0x00=mode2, 0x01=mode1, 0x02=off] (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP32_PresentMode(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x20, value);
        }

        /// <summary>
        /// SP 33 (0x21)  Time of Flight(ToF) Mode [0x00=mode2, 0x01=mode1]  (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP33_TofMode(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x21, value);
        }

        /// <summary>
        /// SP 34 (0x22) Horizontal label edge scan enable     (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP34_HorizontalLabelEdgeScanEnable(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x22, value);
        }

        /// <summary>
        /// SP 35 (0x23)  Fan On Time (CH77)(unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP35_FanOnTime(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x23, value);
        }

        /// <summary>
        /// SP 36 (0x24) Print Feed Rate Adjustment for Page Length (CH27) (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP36_PrintFeedRateAdjustment(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x24, value);
        }

        /// <summary>
        /// SP 37 (0x25) Paper Out Check Distance (hundredth's of an inch CH01) (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP37_PaperOutCheckDistance(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x25, value);
        }

        /// <summary>
        /// SP 38 (0x26) Page Length Vertical Feed Adjustment for Continuous Feed (CH44) added CH00 (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP38_PageLengthVerticalFeedAdjustmentForContinuousFeed(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x26, value);
        }


        /// <summary>
        /// SP 39 (0x27) Ink Low Level (for all four inks 0 CH02 to 3 CH02)  (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP39_InkLowLevel0(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x27, value);
        }

        /// <summary>
        /// SP 41 (0x29) Ink Low Level (for all four inks 0 CH02 to 3 CH02)  (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP41_InkLowLevel1(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x29, value);
        }

        /// <summary>
        /// SP 43 (0x2B) Ink Low Level (for all four inks 0 CH02 to 3 CH02)  (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP43_InkLowLevel2(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x2B, value);
        }

        /// <summary>
        /// SP 45 (0x2D) Ink Low Level (for all four inks 0 CH02 to 3 CH02)  (unsigned short)
        /// </summary>
        public static LX610ByteCommand SP45_InkLowLevel3(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x2D, value);
        }

        /// <summary>
        /// SP 47 (0x2F) Knife Pressure Level (0x00, 0x01, 0x02)  (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP47_KnifePressureLevel(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x2F, value);
        }

        /// <summary>
        /// SP 48 (0x30) Knife right-to-left Pressure Compensation (CH42) (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP48_KnifeRightToLeftPressureCompensation(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x30, value);
        }

        /// <summary>
        /// SP 49 (0x31) Knife L-to-R Pressure Compensation (added CH00) (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP49_KnifeLeftToRightPressureCompensation(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x31, value);
        }

        /// <summary>
        /// SP 50 (0x32) Knife Forward Pressure Compensation (CH39) removed CH01 (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP50_KnifeForwardPressureCompensation(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x32, value);
        }

        /// <summary>
        /// SP 51 (0x33) Knife Reverse Pressure Compensation (CH46) removed CH01 (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP51_KnifeReversePressureCompensation(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x33, value);
        }


        /// <summary>
        /// SP 52 (0x34) HPGL Horizontal Offset (CH06), 2's Complement (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP52_HpglHorizontalOffset(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x34, value);
        }

        /// <summary>
        /// SP 53 (0x35) HPGL Vertical Offset (CH07), 2's Complement   (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP53_HpglVerticalOffset(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x35, value);
        }

        /// <summary>
        /// SP 54 (0x36) LABEL GAP ADDER (0.01inch, CH06) (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP54_LabelGapAdder(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x36, value);
        }

        /// <summary>
        /// SP 55 (0x37) Production XY Cutter Length Adjustment Factor (CH06) added CH00 (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP55_ProductionXyCutterLengthAdjustmentFactor(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x37, value);
        }

        /// <summary>
        /// SP 56 (0x38) FEED ROLL PULLING SPEED (inch/sec CH16) DO NOT USE FOR THIS CP (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP56_FeedRollPullingSpeed(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x38, value);
        }

        /// <summary>
        /// SP 57 (0x39) FEED CUTTING SPEED (inch/sec CH16) (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP57_FeedCuttingSpeed(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x39, value);
        }

        /// <summary>
        /// SP 58 (0x3A) Carrier cutting speed (inch/sec CH16) (unsigned single byte)
        /// </summary>
        public static LX610ByteCommand SP58_CarrierCuttingSpeed(byte value)
        {
            return SystemPageBuilder().Build<byte>(sp: 0x3A, value);
        }

        /// <summary>
        /// SP 59 (0x3B) USER KNIFE PRESSURE ADJUSTER (CH47a +- 127) (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP59_UserKnifePressureAdjuster(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x3B, value);
        }

        /// <summary>
        /// SP 60 (0x3C) User-Mode2-Media Horizontal Offset (CH23), 2's complement (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP60_Mode2UserMediaHorizontalOffset(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x3C, value);
        }

        /// <summary>
        /// SP 61 (0x3D) Mode 2 Media Horizontal Position (CH24) reordered CH(unsigned short)
        /// </summary>
        public static LX610ByteCommand SP61_Mode2MediaHorizontalPosition(ushort value)
        {
            return SystemPageBuilder().Build<ushort>(sp: 0x3D, value);
        }

        /// <summary>
        /// SP 63 (0x3F) USER XY Cutter LENGTH adjustment factor (CH06), 2's complement (signed single byte)
        /// </summary>
        public static LX610ByteCommand SP63_UserXyCutterLengthAdjustmentFactor(sbyte value)
        {
            return SystemPageBuilder().Build<sbyte>(sp: 0x3F, value);
        }

        public static SystemPageBuilder<LX610ByteCommand> SystemPageBuilder()
        {
            return new SystemPageBuilder<LX610ByteCommand>(C00_SystemPage);
        }

        #endregion
    }
}
