/*
 * Builds the LX910's setting and control commands as IPrinterCommand objects, one explicit
 * interface method per feature area. Settings pass the shared 8-byte template, a setting code and
 * a converted value to SystemPageCommand. Actions are full 8-byte frames for PrinterCommand: 0x1B
 * 0x04, an opcode, four parameter bytes and a closing 0. Flash page commands come from
 * Hc11Command, and SuppressAlignment alone reads printer state, from the status contract given at
 * construction. Each method only returns a command and sends nothing.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Modules;
using System;

namespace Torlafen.Print.Printers.LX910Definitions
{
    /// <summary>
    /// Every member is an explicit interface implementation, so callers reach these commands only
    /// through one of the listed interfaces, never through a CommandContractLX910 reference.
    /// </summary>
    internal class CommandContractLX910 : IAlignmentCommands, IEdgeScanCommands, ICartridgeCommands, IDeviceInfoCommands, IFlashPageCommands, IFrhhCommands, ILabelFeedCommands, ILoopSensorCommands, IProductionCommands, IStockFeedCommands, IUsbSerialCommands
    {
        /// <summary>
        /// The status contract is used only by SuppressAlignment, which needs the current system
        /// mode to build its value.
        /// </summary>
        public CommandContractLX910(StatusContractLX910 status)
        {
            BackingStatus = status;
        }

        private StatusContractLX910 BackingStatus { get; }
        /// <summary>
        /// One array instance per contract object, handed to every SystemPageCommand built here as
        /// the frame those commands start from.
        /// </summary>
        private byte[] SystemPageCommand { get; } = new byte[] { 0x1B, 0x4, 0, 0, 0, 0, 0, 0 };

        #region Alignment Commands
        /// <summary>
        /// User offsets are signed bytes and factory offsets signed 16-bit values; Convert throws
        /// OverflowException outside -128..127 or -32768..32767, so CutterOffset(200) fails while
        /// FactoryCutterOffset(200) succeeds.
        /// </summary>
        IPrinterCommand IAlignmentCommands.CutterOffset(int cutterOffset) => new SystemPageCommand(SystemPageCommand, 0x10, Convert.ToSByte(cutterOffset));
        IPrinterCommand IAlignmentCommands.FactoryCutterOffset(int cutterOffset) => new SystemPageCommand(SystemPageCommand, 0x7, Convert.ToInt16(cutterOffset));
        IPrinterCommand IAlignmentCommands.FactoryHorizontalOffset(int horizontalOffset) => new SystemPageCommand(SystemPageCommand, 0x3, Convert.ToInt16(horizontalOffset));
        IPrinterCommand IAlignmentCommands.FactoryPresentOffset(int presentOffset) => new SystemPageCommand(SystemPageCommand, 0x5, Convert.ToInt16(presentOffset));
        IPrinterCommand IAlignmentCommands.FactoryTopOfFormOffset(int topOfFormOffset) => new SystemPageCommand(SystemPageCommand, 0x1, Convert.ToInt16(topOfFormOffset));
        IPrinterCommand IAlignmentCommands.HorizontalOffset(int horizontalOffset) => new SystemPageCommand(SystemPageCommand, 14, Convert.ToSByte(horizontalOffset));
        IPrinterCommand IAlignmentCommands.PresentOffset(int presentOffset) => new SystemPageCommand(SystemPageCommand, 15, Convert.ToSByte(presentOffset));
        IPrinterCommand IAlignmentCommands.TopOfFormOffset(int topOfFormOffset) => new SystemPageCommand(SystemPageCommand, 13, Convert.ToSByte(topOfFormOffset));
        #endregion

        #region Edge Scan Commands
        /// <summary>
        /// Convert.ToByte turns true into 1 and false into 0.
        /// </summary>
        IPrinterCommand IEdgeScanCommands.HorizontalScanEnabled(bool enabled) => new SystemPageCommand(SystemPageCommand, 0x22, Convert.ToByte(enabled));
        IPrinterCommand IEdgeScanCommands.HorizontalScanSkipCount(int count) => new SystemPageCommand(SystemPageCommand, 0x1D, Convert.ToByte(count));
        #endregion

        #region Cartridge Commands
        /// <summary>
        /// The spit frequency is already a byte and goes through unchanged, while the wipe
        /// frequency and cap timeout are range-checked by Convert.ToByte and Convert.ToInt16.
        /// </summary>
        IPrinterCommand ICartridgeCommands.MaintenanceSpitsFrequency(byte secondFrequency) => new SystemPageCommand(SystemPageCommand, 0x14, secondFrequency);
        IPrinterCommand ICartridgeCommands.MaintenanceWipesFrequency(int pageFrequency) => new SystemPageCommand(SystemPageCommand, 0x1F, Convert.ToByte(pageFrequency));
        IPrinterCommand ICartridgeCommands.PenCapTimeout(int secondTimeout) => new SystemPageCommand(SystemPageCommand, 0x11, Convert.ToInt16(secondTimeout));
        IPrinterCommand ICartridgeCommands.SuppressAlignment(bool suppress)
        {
            // Bit 7 of the current mode is cleared to suppress and set otherwise, keeping the
            // other seven bits: a mode of 0x85 gives 0x05 when suppressing and stays 0x85 when
            // not.
            var state = suppress ? (byte)((byte)BackingStatus.SystemMode & 0x7F) : (byte)((byte)BackingStatus.SystemMode | 0x80);
            return new SystemPageCommand(SystemPageCommand, 0x1B, state);
        }
        #endregion

        #region Device Info Commands
        IPrinterCommand IDeviceInfoCommands.ResetFactoryDefaultCommand() => new PrinterCommand(new byte[] { 0x1B, 0x4, 0x15, 0, 0, 0, 0, 0 }, true);
        IPrinterCommand IDeviceInfoCommands.SetFactoryDefaultCommand() => new PrinterCommand(new byte[] { 0x1B, 0x4, 0x16, 0, 0, 0, 0, 0 }, true);
        IPrinterCommand IDeviceInfoCommands.SystemModelOemCommand(byte modelNumber, byte OEM, short oemCartridge)
        {
            // The cartridge value goes high byte first into the sixth and seventh frame bytes:
            // 0x1234 gives 0x12 then 0x34, and -1 gives 0xFF, 0xFF because the shift is
            // arithmetic.
            byte byte4 = (byte)(oemCartridge >> 8);
            byte byte5 = (byte)(oemCartridge & 255);

            return new PrinterCommand(new byte[] { 0x1B, 0x4, 0x17, modelNumber, OEM, byte4, byte5, 0 }, true);
        }
        #endregion

        #region Flash Page Commands
        IPrinterCommand IFlashPageCommands.GetFlashPageData() => Hc11Command.OneByte(0x12, 2);
        IPrinterCommand IFlashPageCommands.SendFlashPageData(FlashPageDataBlock data)
        {
            // The one-byte 0x11 command and the data block are combined by FlashPageDataCommand.
            var baseCommand = Hc11Command.OneByte(0x11, 2);
            return new FlashPageDataCommand(baseCommand, data);
        }
        #endregion

        #region Fine Registration Head Height Commands
        /// <summary>
        /// Both head height values are signed bytes, so anything outside -128..127 throws
        /// OverflowException.
        /// </summary>
        IPrinterCommand IFrhhCommands.SetHorizontalFrhhCommand(int value) => new SystemPageCommand(SystemPageCommand, 0x24, Convert.ToSByte(value));
        IPrinterCommand IFrhhCommands.SetVerticalFrhhCommand(int value) => new SystemPageCommand(SystemPageCommand, 0x26, Convert.ToSByte(value));
        #endregion

        #region LabelFeed Commands
        IPrinterCommand ILabelFeedCommands.TopOfFormCommand(TopOfFormSensorMode mode) => new SystemPageCommand(SystemPageCommand, 0x21, (byte)mode);
        #endregion

        #region Loop Sensor Commands
        /// <summary>
        /// Calibration and the production tests are parameterless opcodes: 0x27 here, then 0x29,
        /// 0x14 and 0x30.
        /// </summary>
        IPrinterCommand ILoopSensorCommands.LoopCalibrationCommand() => new PrinterCommand(new byte[] { 0x1B, 0x4, 0x27, 0, 0, 0, 0, 0 }, true);
        #endregion

        #region Production Commands
        IPrinterCommand IProductionCommands.CarrierMechanismTestCommand() => new PrinterCommand(new byte[] { 0x1B, 0x4, 0x29, 0x0, 0x0, 0x0, 0x0, 0 }, true);
        IPrinterCommand IProductionCommands.ClearChangeCountsCommand() => new PrinterCommand(new byte[] { 0x1B, 0x4, 0x14, 0, 0, 0, 0, 0 }, true);
        IPrinterCommand IProductionCommands.FeedMechanismTestCommand() => new PrinterCommand(new byte[] { 0x1B, 0x4, 0x30, 0, 0, 0, 0, 0 }, true);

        #endregion

        #region StockFeed Commands
        IPrinterCommand IStockFeedCommands.DoFeedMovement(int dpiDistance, FeedDirection direction)
        {
            // Byte 3 holds the direction flag (0x80 for Reverse, 0 for any other direction), byte
            // 4 the fixed 0x14, and bytes 5 and 6 the two bytes from GetTwoByteSequence, in the
            // order it returns them.
            byte totalParameterBytes = 0x14;
            var distance = Utilities.ByteUtilities.GetTwoByteSequence(dpiDistance);
            byte directionByte = direction == FeedDirection.Reverse ? (byte)0x80 : (byte)0x0;
            var command = new byte[] { 0x1B, 0x4, 0x25, directionByte, totalParameterBytes, distance[0], distance[1], 0 };

            return new PrinterCommand(command, true);
        }
        IPrinterCommand IStockFeedCommands.PaperOutCalibrationCommand() => new PrinterCommand(new byte[] { 0x1B, 0x4, 0x19, 0, 0, 0, 0, 0 }, true);
        /// <summary>
        /// Each of these settings is one unsigned byte, so Convert.ToByte throws OverflowException
        /// below 0 or above 255, for example SetPresentTimerCommand(300).
        /// </summary>
        IPrinterCommand IStockFeedCommands.SetFeedSpeedCommand(int speed) => new SystemPageCommand(SystemPageCommand, 0x15, Convert.ToByte(speed));
        IPrinterCommand IStockFeedCommands.SetMaxSearchLengthCommand(int length) => new SystemPageCommand(SystemPageCommand, 0x1E, Convert.ToByte(length));
        IPrinterCommand IStockFeedCommands.SetPresentModeCommand(StockPresentMode mode) => new SystemPageCommand(SystemPageCommand, 0x20, (byte)mode);
        IPrinterCommand IStockFeedCommands.SetPresentOnCountCommand(int numLabels) => new SystemPageCommand(SystemPageCommand, 0x1A, Convert.ToByte(numLabels));
        IPrinterCommand IStockFeedCommands.SetPresentTimerCommand(int seconds) => new SystemPageCommand(SystemPageCommand, 0x13, Convert.ToByte(seconds));
        IPrinterCommand IStockFeedCommands.SetPrintSpeedCommand(int speed) => new SystemPageCommand(SystemPageCommand, 0x16, Convert.ToByte(speed));
        IPrinterCommand IStockFeedCommands.SetReverseSpeedCommand(int speed) => new SystemPageCommand(SystemPageCommand, 0x17, Convert.ToByte(speed));
        /// <summary>
        /// Always throws InvalidOperationException, so callers must not ask this model for a roll
        /// feed speed command.
        /// </summary>
        IPrinterCommand IStockFeedCommands.SetRollFeedSpeedCommand(int speed) => throw new InvalidOperationException("LX910 does not support setting of feed roll speed.");
        IPrinterCommand IStockFeedCommands.ToggleCutterCommand() => new PrinterCommand(CutterTestCommand(0), true);
        /// <summary>
        /// Opcode 0x2D with the test type in the fourth byte; ToggleCutterCommand passes type 0.
        /// </summary>
        private byte[] CutterTestCommand(byte type) => new[] { (byte)0x1B, (byte)0x4, (byte)0x2D, type, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 };
        #endregion

        #region USB Serial Commands
        IPrinterCommand IUsbSerialCommands.SetUsbSerialNumber(string value)
        {
            // Only the length is checked: a null string throws NullReferenceException here, and
            // each char keeps its low 8 bits, so "123" is sent as 0x31 0x32 0x33.
            if (value.Length != 3) throw new ArgumentException("Can only be 3 digit string");
            return new PrinterCommand(new byte[] { 0x1b, 0x04, 0x0C, (byte)value[0], (byte)value[1], (byte)value[2], 0, 0 }, true);
        }
        #endregion
    }
}
