using System;
using System.Diagnostics.CodeAnalysis;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.LX3000 {
    /// <summary>
    /// Models the serial command byte sequence that can be written to the printer.
    /// </summary>
    /// <remarks>
    /// Commands are collectively grouped into bags of commands e.g. C01-C33 and these are labeled as being to
    /// one of two controller cards, either HC11 or STM32.  At the time of writing, the HC11 is used for
    /// driving motors and the STM32 is used for fan control and display lights/buttons.
    /// </remarks>
    [SuppressMessage("ReSharper", "StringLiteralTypo")]
    public class LX3000ByteCommand : IPrinterCommand {
        // D3.1.x Commands that begin with Esc {0x1B} 4 {0x04}.
        /// <summary>
        /// Represents a byte sequence that denotes a command targeted at the controller HC11.
        /// </summary>
        private static ByteSequence ToHC11 { get; } = new ByteSequence(new byte [] { 0x1b, 0x04, });

        // D3.2.x Commands that begin with Esc {0x1B} 5 {0x05}.
        /// <summary>
        /// Represents a byte sequence that denotes a command targeted at the controller STM32.
        /// </summary>
        private static ByteSequence ToSTM32 { get; } = new ByteSequence(new byte [] { 0x1b, 0x05 });

        /// <summary>
        /// Represents a byte sequence that denotes a command targeted at the controller STM32 inge new mode (0x0777324B...)
        /// </summary>
        private static ByteSequence NewSTM { get; } = new ByteSequence(new byte [] { 0x1b, 0x06 });

        /// <summary>
        /// Represents the ordered bytes that are to be written to the LX3000 printer.
        /// </summary>
        public ByteSequence Bytes { get; }

        private LX3000ByteCommand(ByteSequence bytes) {
            Bytes = bytes;
            FirstVersion = new Version(1, 0);
        }

        public Version FirstVersion { get; }

        public byte[] GetBytes() => Bytes.GetBytes();

        // NOTES:
        //
        // {0x02}, {0x18}, {0x19}, {0x1A}, {0x1C} are listed in the documentation as being invalid byte-sequences to write to the printer.
        //
        // The protocol suggests that commands of any length can be sent (with no padding) in which case the controller would block and wait
        // for all the expected bytes of data to be received.
        //
        // At the time of writing there is no official documentation on command {0x1B}.
        //
        // C00 works differently from the other commands.  For one the two length bytes are indeterminate.  One can send
        // a command that writes setting in memory.  And two this command will not be called from a firmware update.
        //
        // C19 has a quirk where setting the first bit of the second byte "Calibrate Black-level"
        // requires separate "on"/"off" commands to function. Without this sequence only the green warning LED'S are set.
        //
        // C21 can only be called from within the firmware (STM32F101USB parlance for this is the new firmware v.2.x) from a flash calibration.

        /// <summary>
        /// Feed servo motor test.
        /// </summary>
        public static LX3000ByteCommand C01_FeedServoMotorTest() {
            var c01 = ToHC11
                .Append(new byte[] { 0x01 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c01.ConcatChecksum());
        }

        /// <summary>
        /// Carrier servo motor test.
        /// </summary>
        public static LX3000ByteCommand C02_CarrierServoMotorTest() {
            var c02 = ToHC11
                .Append(new byte[] { 0x02 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c02.ConcatChecksum());
        }

        /// <summary>
        /// Requests a status of the given type.
        /// </summary>
        public static LX3000ByteCommand C03_RequestStatus(byte statusType) {
            var c03 = ToHC11
                .Append(new byte[] { 0x03, statusType })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c03.ConcatChecksum());
        }

        /// <summary>
        /// Resets the system.
        /// </summary>
        public static LX3000ByteCommand C05_ResetSystem() {
            var c05 = ToHC11
                .Append(new byte[] { 0x05 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c05.ConcatChecksum());
        }

        /// <summary>
        /// Starts a firmware update of the given firmware type and product code.
        /// </summary>
        public static LX3000ByteCommand C07_FirmwareUpdate(byte firmwareType, byte productCode) {
            var c07 = ToHC11
                .Append(new byte[] { 0x07, firmwareType, productCode })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c07.ConcatChecksum());
        }

        /// <summary>
        /// Carrier motor test.
        /// </summary>
        public static LX3000ByteCommand C08_CarrierMotorTest() {
            var c08 = ToHC11
                .Append(new byte[] { 0x08 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c08.ConcatChecksum());
        }

        /// <summary>
        /// Moves the carrier home.
        /// </summary>
        public static LX3000ByteCommand C09_MoveCarrierHome() {
            var c09 = ToHC11
                .Append(new byte[] { 0x09 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c09.ConcatChecksum());
        }

        /// <summary>
        /// Calibrates the auto alignment sensor.
        /// </summary>
        public static LX3000ByteCommand C0A_CalibrateAutoAlignmentSensor() {
            var c0A = ToHC11
                .Append(new byte[] { 0x0A })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c0A.ConcatChecksum());
        }

        /// <summary>
        /// Forces the paper edge calibration.
        /// </summary>
        public static LX3000ByteCommand C0B_ForcePaperEdgeCalibration() {
            var c0B = ToHC11
                .Append(new byte[] { 0x0B })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c0B.ConcatChecksum());
        }

        /// <summary>
        /// Sets the USB serial number from three ASCII characters.
        /// </summary>
        public static LX3000ByteCommand C0C_SetUsbSerialNumber(byte ascii1, byte ascii2, byte ascii3) {
            var c0C = ToHC11
                .Append(new byte[] { 0x0C, ascii1, ascii2, ascii3 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c0C.ConcatChecksum());
        }

        /// <summary>
        /// "Clear Cutter Counter" . "Clears the Cutter Count (SP#39, Bytes 19 and 20).  Command
        /// </summary>
        public static LX3000ByteCommand C14_ClearCutterCounter() {
            var c14 = ToHC11
                .Append(new byte [] { 0x14 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c14.ConcatChecksum());
        }

        /// <summary>
        /// Clears the Pen Category No. Brand Codes stored in pen memory.
        /// </summary>
        public static LX3000ByteCommand C14_ClearPenShortTermMemory() {
            var c14 = ToHC11
                .Append(new byte[] { 0x14, 0x12, 0xAB })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c14.ConcatChecksum());
        }

        /// <summary>
        /// "Clear Print and Pen Change Counts" . "Clears the following items".
        /// <list type="bullet">
        ///     <item>
        ///         <description>
        ///         System Mode Control (SP#27), byte 11, bit 5: Clean pen every "X" labels (page 45)
        ///         </description>
        ///     </item>
        ///     <item>
        ///         <description>
        ///         System Mode Control (SP#27), byte 12, bit 0: Send "Clean the pen" message every "X" labels (page 45)
        ///         </description>
        ///     </item>
        ///     <item>
        ///         <description>
        ///         System Mode Control (SP#27), byte 12, bit 1: Enforce "Clean the pen" message (page 46)
        ///         </description>
        ///     </item>
        ///     <item>
        ///         <description>
        ///         Pen Change (M/C) Position (SP#09) (page 28)
        ///         </description>
        ///     </item>
        ///     <item>
        ///         <description>
        ///         Pen Change Count (SP#33), byte 22, bit 3: Number of labels per pen wipe (page 49)
        ///         </description>
        ///     </item>
        /// </list>
        /// Command execution immediately restarts the printer.
        /// This code doesn't match the observed behavior; the command causes the printer to redo TOFSense discovery.
        /// </summary>
        public static LX3000ByteCommand C14_ClearPrintAndPenChangeCounts() {
            var c14 = ToHC11.Append(new byte [] { 0x14, 0xAA, 0xBB, 0xCC, 0xDD });

            return new LX3000ByteCommand(c14.ConcatChecksum());
        }

        /// <summary>
        /// Clears the Tank Category No. Brand Codes stored in tank memory.
        /// </summary>
        public static LX3000ByteCommand C14_ClearTankShortTermMemory() {
            var c14 = ToHC11
                .Append(new byte[] { 0x14, 0x12, 0x89 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c14.ConcatChecksum());
        }

        /// <summary>
        /// Loads factory defaults from flash page into System Pages - system pages in ram.  Does not reset printer.
        /// </summary>
        public static LX3000ByteCommand C15_RestoreFactoryDefaults() {
            ByteSequence c15;

            c15 = ToHC11
                .Append(new byte[] { 0x15 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c15.ConcatChecksum());
        }

        /// <summary>
        /// Updates system pages on flash from the HC11 System pages.  Does not reset printer.
        /// </summary>
        public static LX3000ByteCommand C16_SetFactoryDefaults() {
            var c16 = ToHC11
                .Append(new byte[] { 0x16 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c16.ConcatChecksum());
        }

        /// <summary>
        /// Updates:
        /// <list type="bullet">
        ///     <item>
        ///         <description>
        ///         System Pages: System Mode Control (SP#27), byte 17, bit 4-6: System Mode (page 46), byte 17, bit 0-3: Vendor/OEM ID (page 48), byte 31: Printer Model ID (page 50), byte 32: OEM Pen ID (page 52)
        ///         </description>
        ///     </item>
        ///     <item>
        ///         <description>
        ///         The serial number, speed ranges from 35-72 labels per minute.
        ///         </description>
        ///     </item>
        /// </list>
        /// Command execution immediately restarts the printer.
        /// </summary>
        public static LX3000ByteCommand C17_SetSystemModelAndOems(
            byte model,
            byte vendorOem,
            byte penOem1,
            byte penOem2
        ) {
            var c17 = ToHC11.Append(new byte [] { 23, model, vendorOem, penOem1, penOem2 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c17.ConcatChecksum());
        }

        /// <summary>
        /// Runs the pen heat cycle test.
        /// </summary>
        public static LX3000ByteCommand C18_DoPenHeatCycleTest() {
            var c18 = ToHC11
                .Append(new byte[] { 0x18 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c18.ConcatChecksum());
        }

        /// <summary>
        /// Do calibration on paper out sensor.
        /// </summary>
        public static LX3000ByteCommand C19_CalibratePaperOut() {
            var c19 = ToHC11
                .Append(0x19)
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c19.ConcatChecksum());
        }

        /// <summary>
        /// Set a BIDI value for an installed category of pen (like thinner or broad).
        /// </summary>
        public static LX3000ByteCommand C1B_SetBidiValueForPen(byte bidiValue) {
            var c1B = ToHC11
                .Append(new byte [] { 0x1B, bidiValue })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c1B.ConcatChecksum());
        }

        /// <summary>
        /// Triggers a present.
        /// </summary>
        public static LX3000ByteCommand C1F_TriggerPresent() {
            var c1F = ToHC11
                .Append(new byte[] { 0x1F })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c1F.ConcatChecksum());
        }

        /// <summary>
        /// Force command to try the Pen read function (magic dance that reads pen data from the chip on the pen.
        /// </summary>
        public static LX3000ByteCommand C20_ForcePenReadFunction() {
            var c20 = ToHC11
                .Append(new byte[] { 0x20 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c20.ConcatChecksum());
        }

        /// <summary>
        /// Schedules pen maintenance.
        /// </summary>
        public static LX3000ByteCommand C21_SchedulePenMaintenance(byte maintenanceFlag) {
            var c21 = ToHC11.Append(new byte [] { 0x21, maintenanceFlag })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c21.ConcatChecksum());
        }

        /// <summary>
        /// Set a key code (like Cut).
        /// </summary>
        public static LX3000ByteCommand C23_SetKeyPressed(byte keyCode) {
            var c23 = ToHC11
                .Append(new byte[] { 0x23, keyCode, 0x00, 0x00, 0x00 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c23.ConcatChecksum());
        }

        /// <summary>
        /// Set a error code.
        /// </summary>
        public static LX3000ByteCommand C24_SetErrorCode(byte error1, byte error2, byte error3) {
            var c24 = ToHC11
                .Append(new byte [] { 0x24, error1, error2, error3 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c24.ConcatChecksum());
        }

        /// <summary>
        /// Do Feed Movements (real time).  "Do Feed Movements" is the raw name of the command.
        /// </summary>
        public static LX3000ByteCommand C25_DoFeedMovements(
            byte direction,
            byte speedSelect,
            byte distance1,
            byte distance2
        ) {
            var c25 = ToHC11.Append(new byte [] { 37, direction, speedSelect, distance1, distance2 })
                .ConcatChecksum();

            return new LX3000ByteCommand(c25);
        }

        /// <summary>
        /// Forces a loop calibration.  Reverse engineered the purpose from STM32 this command makes requests to.
        /// </summary>
        public static LX3000ByteCommand C27_ForceLoopCalibration() {
            var c27 = ToHC11
                .Append(new byte[] { 0x27 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c27.ConcatChecksum());
        }

        /// <summary>
        /// Sets the tank spits
        /// </summary>
        public static LX3000ByteCommand C28_SetTankSpits(
            byte tankNumber,
            byte spitCounter1,
            byte spitCounter2,
            byte spitCounter3
        ) {
            var c28 = ToHC11.Append(new byte [] { 0x28, tankNumber, spitCounter1, spitCounter2, spitCounter3 })
                .ConcatChecksum();

            return new LX3000ByteCommand(c28);
        }

        /// <summary>
        /// Moved carrier all the way to the left (toward home) and all the way to the right (away from home) three times.  Then returns
        /// to home.  Can take about one minutes.  Afterwards, the trick for this command is to request status.  Bytes five through nine
        /// should be negative numbers. )
        /// </summary>
        public static LX3000ByteCommand C29_CarrierMotorTestFunction() {
            var c29 = ToHC11
                .Append(new byte[] { 0x29 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c29.ConcatChecksum());
        }

        /// <summary>
        /// Cutter tests.  First byte set this command as being a cutter test.  Second byte can be either
        /// 0x01 (Actuate the cutter/knife two times) or 0x02 (toggle between the parked and manual position of
        /// the cutter/knife.  Also clears calibration).
        /// </summary>
        public static LX3000ByteCommand C2D_CutterTestFunction(byte cutterState) {
            var c2D = ToHC11.Append(new byte [] { 0x2D, cutterState })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c2D.ConcatChecksum());
        }

        /// <summary>
        /// Takes a tank index and updates status to reflect what tank SIDs were last read this power cycle.
        ///
        /// Seems to emit same response as C30.
        /// </summary>
        public static LX3000ByteCommand C2E_TankCountUpdateTest(byte tankPosition) {
            var c2E = ToHC11.Append(new byte [] { 0x2E, tankPosition })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c2E.ConcatChecksum());
        }

        /// <summary>
        /// Parks pen.   Requests and receives the same as Status (C03) after executed.
        /// </summary>
        public static LX3000ByteCommand C30_FeedMechanismTestFunction() {
            var c30 = ToHC11.Append(new byte [] { 0x30 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c30.ConcatChecksum());
        }

        /// <summary>
        /// Flushes the printer's USB.  Response wasn't interesting when looked at.
        /// </summary>
        public static LX3000ByteCommand C33_HC11FlushUsb() {
            var c33 = ToHC11.Append(new byte[] { 0x33 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c33.ConcatChecksum());
        }

        // Commands sent to the Front Panel STM. 0x05 ({27} is not needed because the higher level struct will assemble this line.

        /// <summary>
        /// Stores the last three octets of a new MAC address.
        /// </summary>
        public static LX3000ByteCommand NewST07_StoreNewMacAddress(byte octet4, byte octet5, byte octet6) {
            var command = NewSTM.Append(new byte [] { 0x07, octet4, octet5, octet6, 0xA5 })
                .ConcatChecksum();

            return new LX3000ByteCommand(command);
        }

        /// <summary>
        /// Sets LED's on the front panel of the printer.
        /// </summary>
        public static LX3000ByteCommand ST01_SetFrontPanelLedState(byte powerLed, byte inkLed, byte paperLed, byte errorLed) {
            var st01 = ToSTM32.Append(new byte [] { 0x01, powerLed, inkLed, paperLed, errorLed })
                .ConcatChecksum();

            return new LX3000ByteCommand(st01);
        }

        /// <summary>
        /// Sets Fan status in the printer.
        /// </summary>
        public static LX3000ByteCommand ST02_SetFanState(byte fanState) {
            var st02 = ToSTM32.Append(new byte [] { 0x02, fanState })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(st02.ConcatChecksum());
        }

        /// <summary>
        /// Go to posision of wiper
        /// </summary>
        public static LX3000ByteCommand ST03_SetWiperPosition(byte goToPosition, byte positionData1, byte positionData2) {
            var st02 = ToSTM32.Append(new byte [] { 0x03, goToPosition, positionData1, positionData2 })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(st02.ConcatChecksum());
        }

        #region System Pages
        // C00 - System page commands....see Appendix B.

        /// <summary>
        /// Reports or Sets a value in System Page memory - software keeps settings in the two upper 256 bytes in RAM.
        /// </summary>
        public static LX3000ByteCommand C00_SystemPage(byte offset, byte numberBytes, byte byte1, byte byte2) {
            var c00 = ToHC11
                .Append(new byte [] { 0x00, offset, numberBytes, byte1, byte2 });

            return new LX3000ByteCommand(c00.ConcatChecksum());
        }

        /// <summary>
        /// SP01 - Set or Request Top-of-form distance (effectively TOF offset).
        /// </summary>
        /// <example>
        ///     <para>
        ///     Send: 1b 04 00 01 02 00 00 40 25 (Requests current TOF distance)
        ///     </para>
        ///     <para>
        ///     Returns: 1b 04 00 01 02 04 B0 40 25 (System Page 1, Store TOF SistancceInMillimeteres at 176)
        ///     </para>
        ///     <para>
        ///     NOTE:  History of firmware is that firmware versions prior to 1.16 reported max short (0x8000) even if
        ///     communications was OK.
        ///     </para>
        /// </example>
        /// <param name="value">
        /// sets the new distance in mm unless it's 0x8000.  0x8000 is a firmware reported error (TOF sensor port shutdown over power) or
        /// was the present distance the calling app used for the TOF value.
        /// </param>
        public static LX3000ByteCommand SP01_TofDistance(UInt16 value) => SystemPageBuilder().Build(0x01, value);

        /// <summary>
        /// SP03 - Set or Request a Horizontal distance (effectively Horizontal offset).
        /// </summary>
        /// <example>
        /// <para>
        /// Send: 1b 04 00 03 02 00 00 3E 66 (Requests current Horizontal offset)
        /// </para>
        /// Returns: 1b 04 00 03 02 02 BC 3E 66 (System Page 3, Store Horizontal offset at 700)
        /// </example>
        /// <param name="value">
        /// Sets the new distance in mm.
        /// </param>
        public static LX3000ByteCommand SP03_HorizontalOffset(UInt16 value) => SystemPageBuilder().Build(0x03, value);

        /// <summary>
        /// SP05 - Set or Request Present distance (effectively Present Distance).
        /// </summary>
        /// <example>
        ///     <para>
        ///     Send: 1b 04 00 05 02 00 00 3C 43 (Requests current Present Distance)
        ///     </para>
        /// Returns: 1b 04 00 05 02 00 00 3C 43 (System Page 5, Store Present Distance at 0)
        /// </example>
        /// <param name="value">
        /// Sets the new distance in mm.
        /// </param>
        /// <remarks>
        /// This and SP31 (Present count per wipe) seem to be used in sync by the current iOS driver.
        /// NOTE:  We have field evidence that setting this value to zero
        /// results in a Streak Near Leading Edge and no amount of print head cleaning resolves).  Perhaps the
        /// unit defaults to a different value if you set in firmware.
        /// </remarks>
        public static LX3000ByteCommand SP05_PresentDistance(UInt16 value) => SystemPageBuilder().Build(0x05, value);

        /// <summary>
        /// SP07 - Set or Request Cutter distance
        /// </summary>
        /// <example>
        ///     <para>
        ///     Send: 1b 04 00 07 02 00 00 FF FF (requests current Cutter distance)
        ///     </para>
        ///     <para>
        ///     Returns: 1b 04 00 07 02 00 B0 FF FF (Store the new cutter distance of 176 mm)
        ///     </para>
        /// </example>
        public static LX3000ByteCommand SP07_CutterDistance(UInt16 value) => SystemPageBuilder().Build(0x07, value);

        /// <summary>
        /// Set or Request Pen Change Position.
        /// </summary>
        /// <example>
        /// <para>
        /// Send: 1b 04 00 09 02 00 0C 37 84 (requests current pen change position)
        /// </para>
        /// <para>
        /// Returns: 1b 04 00 09 02 00 0C 37 84  (Store pen change position at 12)
        /// </para>
        /// </example>
        public static LX3000ByteCommand SP09_PenChangePosition(UInt16 value) => SystemPageBuilder().Build(0x09, value);

        /// <summary>
        /// Set or Request horizontal edge scan offset.
        /// </summary>
        /// <example>
        /// <para>
        /// Send: 1b 04 00 0B 02 00 00 30 07 (requests current horizontal edge scan offset)
        /// </para>
        /// <para>
        /// Return: 1b 04 00 0B 02 0E 11 00 49 (stores believed horizontal offset of 1553 counts into at 3857 - bit 15 ignored).
        /// </para>
        /// </example>
        public static LX3000ByteCommand SP11_HorizontalEdgeScanOffset(UInt16 value) => SystemPageBuilder().Build(0x0b, value);

        /// <summary>
        /// SP13 - Store User's top-of-form offset distance. Causes power-cycle .
        /// </summary>
        /// <remarks>
        /// Takes effect after power-cycle of printer after existing past label gets printed (Whitepaper, version 11, pg, 27).
        /// </remarks>
        public static LX3000ByteCommand SP13_UserTofOffset(sbyte value) => SystemPageBuilder().Build(0x0d, value);

        /// <summary>
        /// SP14 - Store User specified offset horizontal offset.
        /// </summary>
        public static LX3000ByteCommand SP14_UserHorizontalOffset(sbyte value) => SystemPageBuilder().Build(0x0e, value);

        /// <summary>
        /// SP15 - User: Present offset - Page 162 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx'
        /// </summary>
        public static LX3000ByteCommand SP15_UserPresentOffset(sbyte value) => SystemPageBuilder().Build(0x0f, value);

        /// <summary>
        /// SP16 - User: Cutter offset - Page 163 of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        /// </summary>
        public static LX3000ByteCommand SP16_UserCutterOffset(sbyte value) => SystemPageBuilder().Build(0x10, value);

        /// <summary>
        /// SP17 - Set or Request maintenance timer distance in labels.  Features uses this distance and SP19 (time) to determine maintenance
        /// frequency.  Printer will wipe pen before printing label on or after this many labels (from last maintenance), if its at least time.
        /// </summary>
        /// <example>
        /// <para>
        /// Send: 1b 04 00 11 02 00 00 37 17 (requests pen cap timer - controlls how frequently to wipe).
        /// </para>
        /// <para>
        /// Return: 1b 04 00 11 02 04 B0 37 17 (of pen cap timer at 1200 counts).
        /// </para>
        /// </example>
        public static LX3000ByteCommand SP17_PenCapTimer(UInt16 value) => SystemPageBuilder().Build(0x11, value);

        /// <summary>
        /// SP19 - Set or Request present time
        /// </summary>
        /// <example>
        ///     <para>
        ///     Send: 1b 04 00 13 02 00 00 37 55 (Request current present time)
        ///     </para>
        ///     <para>
        ///     Returns: 1b 04 00 13 02 FF 14 37 55 (system page 19, set present time at 20mS)
        ///     </para>
        /// </example>
        public static LX3000ByteCommand SP19_PresentTime(byte value) => SystemPageBuilder().Build(0x13, value);

        /// <summary>
        /// SP20 - Set or Request timer after which to do "background" maintenance on the pen heads
        /// </summary>
        /// <remarks>
        /// Printer exits maintenance state when multiple requirements are satisified:
        ///     1) At least enough time since last period printing (user is possibly not printing labels), and
        ///     2) Every X labels (SP17)
        /// </remarks>
        public static LX3000ByteCommand SP20_PenIdleMaintenanceTimer(byte value) => SystemPageBuilder().Build(0x14, value);

        /// <summary>
        /// SP21 - Set or Request feed forward speed limit.
        /// </summary>
        public static LX3000ByteCommand SP21_FeedForwardSpeedLimit(byte value) => SystemPageBuilder().Build(0x15, value);

        /// <summary>
        /// SP22 - Set or Request Feed Print speed limit.
        /// </summary>
        /// <remarks>
        /// The value of 30 is based upon the motor's maximum mechanical output.
        /// </remarks>
        public static LX3000ByteCommand SP22_FeedPrintSpeedLimit(byte value) => SystemPageBuilder().Build(0x16, value);

        /// <summary>
        /// SP23 - Set or Request Feed Reverse speed limit.
        /// </summary>
        public static LX3000ByteCommand SP23_FeedReverseSpeedLimit(byte value) => SystemPageBuilder().Build(0x17, value);

        /// <summary>
        /// SP24 - Set or Request OemId for pens allowed (informs whether ink will be sprayed).
        /// </summary>
        public static LX3000ByteCommand SP24_OemIdForPensAllowed(UInt16 value) => SystemPageBuilder().Build(0x18, value);
        
        /// <summary>
        /// SP26 - Sets or request the number of labels per present-on count.
        /// </summary>
        public static LX3000ByteCommand SP26_NumberOfLabelsForPresentOnCount(byte value) => SystemPageBuilder().Build(0x1a, value);

        /// <summary>
        /// SP27 - Sets or request control of system mode control.
        /// </summary>
        public static LX3000ByteCommand SP27_SystemModeControl(byte value) => SystemPageBuilder().Build(0x1b, value);

        /// <summary>
        /// SP28 - Sets or requests the cutter margin for overbleed cutting in mm.  Each supported IQ Form limits the range
        ///that can be written to.
        /// </summary>
        public static LX3000ByteCommand SP28_CutterMarginForOverBleedCutting(byte value) => SystemPageBuilder().Build(0x1c, value);

        /// <summary>
        /// SP29 - Number of actual edge scans to skip before obtaining HLS value.
        /// </summary>
        public static LX3000ByteCommand SP29_HorizontalEdgeScanSkipCount(byte value) => SystemPageBuilder().Build(0x1d, value);

        /// <summary>
        /// SP30 - Max label length for Tof search.
        /// </summary>
        public static LX3000ByteCommand SP30_MaximumLabelLengthForTofSearch(byte value) => SystemPageBuilder().Build(0x1e, value);

        /// <summary>
        /// SP31 - Number of labels per pen wipe (as host commands).
        /// </summary>
        /// <remarks>
        /// This and SP05 (Present distance) seem to be used in-sync with calling software.
        /// </remarks>
        public static LX3000ByteCommand SP31_NumberOfLabelsPerPenWipe(byte value) => SystemPageBuilder().Build(0x1f, value);

        /// <summary>
        /// SP32 - Present mode (Continuous, Step and Repeat, Continuous print)
        /// </summary>
        public static LX3000ByteCommand SP32_PresentMode(byte value) => SystemPageBuilder().Build(0x20, value);

        /// <summary>
        /// SP33 - TOF sensor select - manual or automatic.
        /// </summary>
        public static LX3000ByteCommand SP33_TofMode(byte value) => SystemPageBuilder().Build(0x21, value);

        /// <summary>
        /// SP34 - Horizontal label edge scan enable.
        /// </summary>
        public static LX3000ByteCommand SP34_HorizontalLabelEdgeScanEnable(byte value) => SystemPageBuilder().Build(0x22, value);

        /// <summary>
        /// SP35 - Fan on time.
        /// </summary>
        public static LX3000ByteCommand SP35_FanOnTime(byte value) => SystemPageBuilder().Build(0x23, value);

        /// <summary>
        /// SP36 - Print speed adjustment % (signed).
        /// </summary>
        public static LX3000ByteCommand SP36_PrintFeedRateAdjustment(sbyte value) => SystemPageBuilder().Build(0x24, value);

        /// <summary>
        /// SP37 - Paper out check distance.
        /// </summary>
        public static LX3000ByteCommand SP37_PaperOutCheckDistance(byte value) => SystemPageBuilder().Build(0x25, value);

        /// <summary>
        /// SP38 - Vertical adjustment for continuous feed.
        /// </summary>
        public static LX3000ByteCommand SP38_PageLengthVerticalFeedAdjustmentForContinuousFeed(sbyte value) => SystemPageBuilder().Build(0x26, value);

        /// <summary>
        /// SP39 - Ink low level warning counter 0.
        /// </summary>
        public static LX3000ByteCommand SP39_InkLowLevel0(byte value) => SystemPageBuilder().Build(0x27, value);

        /// <summary>
        /// SP40 - Ink low level warning counter 1.
        /// </summary>
        public static LX3000ByteCommand SP40_InkLowLevel1(byte value) => SystemPageBuilder().Build(0x28, value);

        /// <summary>
        /// SP41 - Ink low level warning counter 2.
        /// </summary>
        public static LX3000ByteCommand SP41_InkLowLevel2(byte value) => SystemPageBuilder().Build(0x29, value);

        /// <summary>
        /// SP42 - Ink low level warning counter 3.
        /// </summary>
        public static LX3000ByteCommand SP42_InkLowLevel3(byte value) => SystemPageBuilder().Build(0x2a, value);

        /// <summary>
        /// Start to make a firmware SystemPage builder at a higher level.
        /// </summary>
        public static SystemPageBuilder<LX3000ByteCommand> SystemPageBuilder() =>
            new SystemPageBuilder<LX3000ByteCommand>(LX3000ByteCommand.C00_SystemPage);

        #endregion

        #region Byte Commands

        /// <summary>
        /// Reports or Sets a value in EEProm memory - flash pages of 0x100 bytes.
        /// </summary>
        public static LX3000ByteCommand C11_StoreFlashPageData(byte pageAddress, ByteSequence data) {
            var c11 = ToHC11.Append(new byte[] { 0x11, pageAddress })
                .PadTo(7, 0x00)
                .ConcatChecksum();

            return new LX3000ByteCommand(StatusUtility.AppendFlashPageData(c11, data, pageAddress));
        }

        /// <summary>
        /// Reports or Sets a value in EEProm memory - flash pages of 0x100 bytes.
        /// </summary>
        public static LX3000ByteCommand C12_RequestFlashPageData(byte pageAddress) {
            var c12 = ToHC11.Append(new byte[] { 0x12, pageAddress })
                .PadTo(7, 0x00);

            return new LX3000ByteCommand(c12.ConcatChecksum());
        }

        /// <summary>
        /// Request Ink info in the new firmware V.2.x.
        /// </summary>
        public static LX3000ByteCommand C22_RequestFlashPageDataForSTMicro(byte pageAddress) {
            var c12 = ToHC11.Append(new byte [] { 0x22, pageAddress })
                .PadTo(7, 0);

            return new LX3000ByteCommand(c12.ConcatChecksum());
        }

        #endregion

        #region Special Commands

        /// <summary>
        /// This command only exists in the context of the new STM (PlutoUsb) V2.x and only has bytes the length does not 
        /// need to be padded with zero as was done with the LX3000 controller.
        /// </summary>
        internal static LX3000ByteCommand Special_AllowProgrammingBlankChipToDefaultMediaType() {
            // {0x1B 0x06 0x08 0xA5 0x94 0x34 0x41}
            var special = NewSTM.Append(new byte[] { 0x08, 0xA5, 0x94, 0x34, 0x41 })
                .ConcatChecksum();

            return new LX3000ByteCommand(special);
        }

        #endregion
    }
}
