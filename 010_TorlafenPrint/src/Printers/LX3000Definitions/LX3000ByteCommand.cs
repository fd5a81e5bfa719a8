/*
 * Builds LX3000 printer commands as checksummed byte frames addressed by a two-byte prefix: 27, 04
 * for HC11 system-page and service commands, 27, 05 for STM32 system-page commands, and 27, 06 for
 * the newer STM32 service commands. Each factory appends an opcode and its arguments to one
 * prefix, pads to seven bytes when the arguments are shorter, and appends a checksum before
 * handing the sequence to the private constructor. Every instance records version 1.0 as
 * FirstVersion. SystemPageBuilder binds C00_SystemPage so generic system-page helpers can produce
 * this type.
 */
namespace Torlafen.Print.Printers.LX3000Definitions
{
    using Connection;
    using System;

    /// <summary>
    /// This class enables reading/writing HC11 and STM32 system pages.
    /// </summary>
    public class LX3000ByteCommand : IPrinterCommand
    {
        /// <summary>
        /// Prefix for the newer STM32 service frames, used by NewST07_StoreNewMacAddress.
        /// </summary>
        private static ByteSequence NewSTM { get; } = new ByteSequence(27, 06);

        /// <summary>
        /// Prefix for HC11 frames; most factories in this class start from it.
        /// </summary>
        private static ByteSequence ToHC11 { get; } = new ByteSequence(27, 04);

        /// <summary>
        /// Prefix for the STM32 system-page frames built by the ST factories.
        /// </summary>
        private static ByteSequence ToSTM32 { get; } = new ByteSequence(27, 05);

        /// <summary>
        /// Internal, unlike the other factories, so only code in this assembly can build this
        /// command.
        /// </summary>
        internal static LX3000ByteCommand Special_AllowProgrammingBlankChipToDefaultMediaType()
        {
            // Builds its frame from a literal sequence rather than the NewSTM prefix; the seven
            // bytes already fill the frame, so only a checksum is appended, and the argument bytes
            // must stay exactly as written.
            return new LX3000ByteCommand(new ByteSequence(27, 06, 08, 165, 148, 52, 65).AppendChecksum());
        }

        private LX3000ByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
            // Set here rather than per factory, so every command reports 1.0 whatever its opcode.
            FirstVersion = new Version(1, 0);
        }

        public ByteSequence Bytes { get; }

        public Version FirstVersion { get; }

        /// <summary>
        /// Not set anywhere in this class; left for the code that sends the command to update.
        /// </summary>
        public bool WasSent { get; set; }

        public byte[] GetBytes()
        {
            return Bytes.GetBytes();
        }

        // The following are factory methods for HC11 System Page commands
        public static LX3000ByteCommand C00_SystemPage(byte offset, byte numberBytes,
                                                      byte byte1, byte byte2)
        {
            // Opcode 0, offset, byte count and two data bytes fill all seven bytes, so no PadTo
            // call is needed.
            return new LX3000ByteCommand(ToHC11.Append(0, offset, numberBytes, byte1, byte2).AppendChecksum());
        }

        // The following are factory methods for HC11 Service Commands
        public static LX3000ByteCommand C01_FeedServoMotorTest()
        {
            // Single-byte opcodes are padded out to seven bytes before the checksum so every HC11
            // frame has the same length.
            return new LX3000ByteCommand(ToHC11.Append(1).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C02_CarrierServoMotorTest()
        {
            return new LX3000ByteCommand(ToHC11.Append(2).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C03_RequestStatus(byte statusType)
        {
            // statusType becomes the first argument byte after opcode 3; the remaining argument
            // slots come from padding.
            return new LX3000ByteCommand(ToHC11.Append(3, statusType).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C05_ResetSystem()
        {
            return new LX3000ByteCommand(ToHC11.Append(5).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C07_FirmwareUpdate(byte firmwareType, byte productCode)
        {
            // firmwareType and productCode are the two argument bytes after opcode 7; the frame is
            // then padded and checksummed like the other service commands.
            return new LX3000ByteCommand(ToHC11.Append(7, firmwareType, productCode).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C08_CarrierMotorTest()
        {
            // Obsolete (Use C29)
            return new LX3000ByteCommand(ToHC11.Append(8).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C09_MoveCarrierHome()
        {
            return new LX3000ByteCommand(ToHC11.Append(9).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C0A_CalibrateAutoAlignmentSensor()
        {
            return new LX3000ByteCommand(ToHC11.Append(10).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C0B_ForcePaperEdgeCalibration()
        {
            return new LX3000ByteCommand(ToHC11.Append(11).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C0C_SetUsbSerialNumber(byte ascii1, byte ascii2, byte ascii3)
        {
            // The three serial characters arrive already as bytes, one per argument slot: prefix 2
            // + opcode 1 + 3 = 6 bytes, so PadTo adds one byte.
            return new LX3000ByteCommand(ToHC11.Append(12, ascii1, ascii2, ascii3).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C11_StoreFlashPageData(byte pageAddress)
        {
            return new LX3000ByteCommand(ToHC11.Append(17, pageAddress).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C12_RequestFlashPageData(byte pageAddress)
        {
            return new LX3000ByteCommand(ToHC11.Append(18, pageAddress).PadTo(7).AppendChecksum());
        }

        /// <summary>
        /// Opcode 20 is shared by four factories that differ only in the bytes after it; those
        /// argument bytes select the variant and must stay exactly as written.
        /// </summary>
        public static LX3000ByteCommand C14_ClearCutterCounter()
        {
            return new LX3000ByteCommand(ToHC11.Append(20).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C14_ClearPenShortTermMemory()
        {
            return new LX3000ByteCommand(ToHC11.Append(20, 18, 171).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C14_ClearPrintAndPenChangeCounts()
        {
            // This variant supplies four argument bytes, filling the frame, so it is the only
            // opcode-20 form without PadTo.
            return new LX3000ByteCommand(ToHC11.Append(20, 170, 187, 204, 221).AppendChecksum());
        }

        public static LX3000ByteCommand C14_ClearTankShortTermMemory()
        {
            return new LX3000ByteCommand(ToHC11.Append(20, 18, 137).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C15_RestoreFactoryDefaults()
        {
            return new LX3000ByteCommand(ToHC11.Append(21).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C16_SetFactoryDefaults()
        {
            return new LX3000ByteCommand(ToHC11.Append(22).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C17_SetSystemModelAndOems(byte model, byte vendorOem,
                                                                  byte penOem1, byte penOem2)
        {
            return new LX3000ByteCommand(ToHC11.Append(23, model, vendorOem, penOem1, penOem2).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C18_DoPenHeatCycleTest()
        {
            return new LX3000ByteCommand(ToHC11.Append(24).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C19_CalibratePaperOut()
        {
            return new LX3000ByteCommand(ToHC11.Append(25).PadTo(7).AppendChecksum());
        }

        /// <summary>
        /// Here 27 is the opcode, not the frame prefix, even though the prefix also begins with 27.
        /// </summary>
        public static LX3000ByteCommand C1B_SetBidiValueForPen(byte bidiValue)
        {
            return new LX3000ByteCommand(ToHC11.Append(27, bidiValue).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C1F_TriggerPresent()
        {
            return new LX3000ByteCommand(ToHC11.Append(31).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C20_ForcePenReadFunction()
        {
            return new LX3000ByteCommand(ToHC11.Append(32).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C21_SchedulePenMaintenance(byte maintenanceFlag)
        {
            return new LX3000ByteCommand(ToHC11.Append(33, maintenanceFlag).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C22_RequestFlashPageDataForSTMicro(byte pageAddress)
        {
            return new LX3000ByteCommand(ToHC11.Append(34, pageAddress).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C23_SetKeyPressed(byte keyCode)
        {
            return new LX3000ByteCommand(ToHC11.Append(35, keyCode).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C24_SetErrorCode(byte error1, byte error2, byte error3)
        {
            return new LX3000ByteCommand(ToHC11.Append(36, error1, error2, error3).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C25_DoFeedMovements(byte direction, byte speedSelect,
                                                            byte distance1, byte distance2)
        {
            // Five bytes after the prefix fill the frame, so no padding is applied.
            return new LX3000ByteCommand(ToHC11.Append(37, direction, speedSelect, distance1, distance2).AppendChecksum());
        }

        public static LX3000ByteCommand C27_ForceLoopCalibration()
        {
            return new LX3000ByteCommand(ToHC11.Append(39).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C28_SetTankSpits(byte tankNumber, byte spitCounter1,
                                                         byte spitCounter2, byte spitCounter3)
        {
            // Tank number plus three spit counter bytes fill all argument slots after opcode 40,
            // leaving nothing to pad.
            return new LX3000ByteCommand(ToHC11.Append(40, tankNumber, spitCounter1, spitCounter2, spitCounter3).AppendChecksum());
        }

        public static LX3000ByteCommand C29_CarrierMotorTestFunction()
        {
            return new LX3000ByteCommand(ToHC11.Append(41).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C2D_CutterTestFunction(byte cutterState)
        {
            return new LX3000ByteCommand(ToHC11.Append(45, cutterState).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C2E_TankCountUpdateTest(byte tankPosition)
        {
            return new LX3000ByteCommand(ToHC11.Append(46, tankPosition).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C30_FeedMechanismTestFunction()
        {
            return new LX3000ByteCommand(ToHC11.Append(48).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand C33_HC11FlushUsb()
        {
            return new LX3000ByteCommand(ToHC11.Append(51).PadTo(7).AppendChecksum());
        }

        // The following are factory methods for STM32 Service Commands
        public static LX3000ByteCommand NewST07_StoreNewMacAddress(byte octet4, byte octet5, byte octet6)
        {
            // The three octet arguments plus the trailing 0xA5 fill the frame after opcode 7; the
            // 0xA5 byte must stay in place.
            return new LX3000ByteCommand(NewSTM.Append(7, octet4, octet5, octet6, 0xA5).AppendChecksum());
        }

        // The following are factory methods for STM32 System Page commands
        public static LX3000ByteCommand ST01_SetFrontPanelLedState(byte powerLed, byte inkLed, byte paperLed, byte errorLed)
        {
            // Four LED bytes after opcode 1 fill the frame, so no padding is needed.
            return new LX3000ByteCommand(ToSTM32.Append(1, powerLed, inkLed, paperLed, errorLed).AppendChecksum());
        }

        public static LX3000ByteCommand ST02_SetFanState(byte fanState)
        {
            return new LX3000ByteCommand(ToSTM32.Append(2, fanState).PadTo(7).AppendChecksum());
        }

        public static LX3000ByteCommand ST03_SetWiperPosition(byte goToPosition, byte positionData1, byte positionData2)
        {
            // goToPosition and the two position data bytes follow opcode 3, giving six bytes that
            // PadTo extends to seven.
            return new LX3000ByteCommand(ToSTM32.Append(3, goToPosition, positionData1, positionData2).PadTo(7).AppendChecksum());
        }

        public static SystemPageBuilder<LX3000ByteCommand> SystemPageBuilder()
        {
            // Each call returns a new builder bound to C00_SystemPage, so its frames go out with
            // the HC11 prefix.
            return new SystemPageBuilder<LX3000ByteCommand>(C00_SystemPage);
        }
    }
}
