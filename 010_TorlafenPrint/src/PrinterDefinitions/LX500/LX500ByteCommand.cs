using System;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.LX500 {
    public class LX500ByteCommand : IPrinterCommand {
        private LX500ByteCommand(ByteSequence bytes) {
            Bytes = bytes;
        }

        public ByteSequence Bytes { get; }
        public byte[] GetBytes() => Bytes.GetBytes();

        // C00 - Page 126+ of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C00_SystemPage(byte offset, byte numberBytes, byte byte1, byte byte2) {
            var c00 = ToHC11
                .Append(new byte[] { 0, offset, numberBytes, byte1, byte2 });

            return new LX500ByteCommand(c00.ConcatChecksum());
        }

        // C01 - Feed servo motor test - Page 129 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C01_FeedServoMotorTest() {
            var c01 = ToHC11.Append(new byte[] { 1 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c01.ConcatChecksum());
        }

        // C02 - Carrier servo motor test - Page 130 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C02_CarrierServoMotorTest() {
            var c02 = ToHC11.Append(new byte[] { 2 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c02.ConcatChecksum());
        }

        // C05 - Reset the system - Page 132 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C05_ResetTheSystem() {
            var c05 = ToHC11.Append(new byte[] { 5 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c05.ConcatChecksum());
        }

        // C07 - Firmware update - Page 133 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C07_FirmwareUpdate() {
            var c07 = ToHC11.Append(new byte[] { 7 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c07.ConcatChecksum());
        }

        // C08 - Carrier motor test - non servo movement - Page 137 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C08_CarrierMotorTestNonServoMove() {
            var c08 = ToHC11.Append(new byte[] { 8 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c08.ConcatChecksum());
        }

        // C09 - Cap the pen (end pen change) - Page 138 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C09_CapThePenEndPenChange() {
            var c09 = ToHC11.Append(new byte[] { 9 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c09.ConcatChecksum());
        }

        // C0A - Toggle the ON/OFF state of the ClampCuttercarrier position - Page 138 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C0A_ToggleClampCutterPosition() {
            var c0A = ToHC11.Append(new byte[] { 10 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c0A.ConcatChecksum());
        }

        // C0B - Force the paper edge calibration - Page 139 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C0B_ForcePaperEdgeCalibration() {
            var c0B = ToHC11.Append(new byte[] { 11 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c0B.ConcatChecksum());
        }

        // C0C - Set USB Serial For Enumeration - Page 139 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C0C_SetUsbSerialForEnumeration(byte s1, byte s2, byte s3) {
            var c0C = ToHC11.Append(new byte[] { 12, s1, s2, s3 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c0C.ConcatChecksum());
        }

        // C0D - Go to the pen change position - Page 140 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C0D_GoToPenChangePosition() {
            var c0D = ToHC11.Append(new byte[] { 13 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c0D.ConcatChecksum());
        }

        // C11 - Store flash page data (program Flash memory) - Page 140 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C11_StoreFlashPageData(byte pageAddress, ByteSequence data) {
            var c11 = ToHC11.Append(new byte[] { 17, pageAddress })
                .PadTo(7, 0)
                .ConcatChecksum();

            return new LX500ByteCommand(StatusUtility.AppendFlashPageData(c11, data, pageAddress));
        }

        // C12 - Request flash page data (read Flash memory) - Page 141 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C12_RequestFlashPageData(byte p) {
            var c12 = ToHC11.Append(new byte[] { 18, p })
                .PadTo(7, 0);

            return new LX500ByteCommand(c12.ConcatChecksum());
        }

        // C14 - Clear the print and pen change counts - Page 142 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C14_ClearThePrintAndPenChangeCounts() {
            var c14 = ToHC11.Append(new byte[] { 20 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c14.ConcatChecksum());
        }

        // C15 - Restore factory defaults from flash - Page 143 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C15_RestoreFactoryDefaultsFromFlash() {
            var c15 = ToHC11.Append(new byte[] { 21 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c15.ConcatChecksum());
        }

        // C16 - Set factory defaults in flash from all (current) ram and eeprom system pages - Page 143 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C16_SetFactoryDefaultsToFlash() {
            var c16 = ToHC11.Append(new byte[] { 22 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c16.ConcatChecksum());
        }

        // C17 - Set the system model and OEM's - Page 144 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C17_SetSystemModelAndOems(byte m, byte v, byte p1, byte p2) {
            var c17 = ToHC11.Append(new byte[] { 23, m, v, p1, p2 })
                .ConcatChecksum();

            return new LX500ByteCommand(c17);
        }

        // C19 - Do Paper Out Calibration - Page 146 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C19_DoPaperOutCalibration() {
            var c19 = ToHC11.Append(new byte[] { 25 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c19.ConcatChecksum());
        }

        // C1B - HC11 Only, Set BIDI values for either the loaded install (pen/ink) or the Default value - Page 147 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C1B_SetBidiValuesForPen(
            byte a,
            byte b,
            byte c,
            byte d
        ) {
            var c1B = ToHC11.Append(new byte[] { 27, a, b, c, d })
                .ConcatChecksum();

            return new LX500ByteCommand(c1B);
        }

        // C20 - Force a pen read - Page 148 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C20_ForcePenReadFunction() {
            var c20 = ToHC11.Append(new byte[] { 32 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c20.ConcatChecksum());
        }

        // C22 - Do wipe movements - Page 149 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C22_DoWipeMovements() {
            var c22 = ToHC11.Append(new byte[] { 34 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c22.ConcatChecksum());
        }

        // CExt 6D - BSC_Extended - Set scan label count - Page 150 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand CExt6D_SetScanLabelCount(byte xx1, byte xx2) {
            var cExt6D = new ByteSequence(new byte[] { 27, 42, 109, 10, xx1, xx2 });

            return new LX500ByteCommand(cExt6D);
        }

        // CExt 6D - BSC_Extended - Set a key pressed - Page 151 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand CExt6D_SetKeyPress(byte xx) {
            var cExt6D = new ByteSequence(new byte[] { 27, 42, 109, 4, 6, xx });

            return new LX500ByteCommand(cExt6D);
        }

        // SP01 - Factory: top-of-form distance (Newton 'StripDistance') Default=400 - Page 153 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP01_FactoryTopOfFormDistance(UInt16 value) => SystemPageBuilder().Build(1, value);

        // SP03 - Factory: horizontal distance (Newton 'HorizDistance') - Page 154 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP03_FactoryHorizontalDistance(UInt16 value) => SystemPageBuilder().Build(3, value);

        // SP05 - Factory: present distance (Newton 'PresentDistance') Default=0 - Page 155 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP05_FactoryPresentDistance(UInt16 value) => SystemPageBuilder().Build(5, value);

        // SP07 - Factory: Cutter distance (Newton 'CutterDistance') - Page 156 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP07_FactoryCutterDistance(UInt16 value) => SystemPageBuilder().Build(7, value);

        // SP09 - Pen change position - Page 158 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP09_PenChangePosition(UInt16 value) => SystemPageBuilder().Build(9, value);

        // SP11 - Horizontal edge scan offset (Lower 14 bits have Q Format [-136,136]) - Page 159 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP11_HorizontalEdgeScanOffset(UInt16 value) => SystemPageBuilder().Build(11, value);

        // SP13 - User: top-of-form offset - Page 160 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP13_UserTopOfFormOffset(sbyte value) => SystemPageBuilder().Build(13, value);

        // SP14 - User: horizontal offset - Page 161 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP14_UserHorizontalOffset(sbyte value) => SystemPageBuilder().Build(14, value);

        // SP15 - User: Present offset - Page 162 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP15_UserPresentOffset(sbyte value) => SystemPageBuilder().Build(15, value);

        // SP16 - User: Cutter offset - Page 163 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP16_UserCutterOffset(sbyte value) => SystemPageBuilder().Build(16, value);

        // SP17 - Pen cap timer - Page 165 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP17_PenCapTimer(UInt16 value) => SystemPageBuilder().Build(17, value);

        // SP19 - Present time - Page 166 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP19_PresentTime(byte value) => SystemPageBuilder().Build(19, value);

        // SP20 - Pen idle maintenance timer - Page 167 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP20_PenIdleMaintenanceTimer(byte value) => SystemPageBuilder().Build(20, value);

        // SP21 - Feed forward speed limit - Page 168 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP21_FeedForwardSpeedLimit(byte value) => SystemPageBuilder().Build(21, value);

        // SP22 - Feed print speed limit - Page 169 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP22_FeedPrintSpeedLimit(byte value) => SystemPageBuilder().Build(22, value);

        // SP23 - Feed reverse speed limit - Page 170 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP23_FeedReverseSpeedLimit(byte value) => SystemPageBuilder().Build(23, value);

        // SP24 - OEM ID for pens allowed - Page 173 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP24_OemIdForPensAllowed(UInt16 value) => SystemPageBuilder().Build(24, value);

        // SP26 - Number of labels for present on count - Page 174 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP26_NumberOfLabelsForPresentOnCount(byte value) => SystemPageBuilder().Build(26, value);

        // SP27 - System mode control - Page 175 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP27_SystemModeControl(byte value) => SystemPageBuilder().Build(27, value);

        // SP28 - End of roll check distance - Page 177 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP28_EndOfRollCheckDistance(UInt16 value) => SystemPageBuilder().Build(28, value);

        // SP30 - Max label length for TOF search - Page 179 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP30_MaximumLabelLengthForTofSearch(byte value) => SystemPageBuilder().Build(30, value);

        // SP31 - # of Labels per pen wipe - Page 179 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP31_NumberOfLabelsPerPenWipe(byte value) => SystemPageBuilder().Build(31, value);

        // SP32 - Disable/Enable New Tof - Page 180 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP32_DisableEnableNewTofSystem(byte value) => SystemPageBuilder().Build(32, value);

        // SP32 - Antenna position (16 bit) - Page 180 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand SP32_AntennaPosition(short counts) => SystemPageBuilder().Build(32, counts);

        // C33 - Move tag - Page 211 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C33_MoveTag(byte stepCount1, byte stepCount2) {
            var c33 = ToHC11.Append(new byte[] { 51, 0x18, stepCount1, stepCount2 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c33.ConcatChecksum());
        }

        // C32 - Move to a RFID read position - Page 212 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C32_MoveRfidRead() {
            var c32 = ToHC11.Append(new byte[] { 50 })
                .PadTo(7, 0);

            return new LX500ByteCommand(c32.ConcatChecksum());
        }

        public static LX500ByteCommand C6D_PresentLabel() {
            var c6D_Present = new ByteSequence(new byte[] { 27, 42, 0x6d, 4, 36 });

            return new LX500ByteCommand(c6D_Present);
        }

        // D3.2.24 raw RFID command in a Forward RFID command wrapper.
        public static LX500ByteCommand ForwardRfidCommand(ByteSequence commandBytes) {
            var rfidForward = new ByteSequence(new byte[] { 27, 06, 05 }).Append(commandBytes);

            return new LX500ByteCommand(rfidForward.ConcatChecksum());
        }

        // D3.3.6 - Unpresent - Page 218 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public static LX500ByteCommand C6D_Unpresent() {
            var c6D_Unpresent = new ByteSequence(new byte[] { 27, 42, 0x6d, 4, 37 });

            return new LX500ByteCommand(c6D_Unpresent);
        }

        public static LX500ByteCommand PrintHeaderCommand(LX500PrintHeader header) => new LX500ByteCommand(header.GetCommandSequence());

        public static SystemPageBuilder<LX500ByteCommand> SystemPageBuilder() => new SystemPageBuilder<LX500ByteCommand>(C00_SystemPage);

        private static ByteSequence ToHC11 { get; } = new ByteSequence(new byte[] { 27, 4 });
    }
}
