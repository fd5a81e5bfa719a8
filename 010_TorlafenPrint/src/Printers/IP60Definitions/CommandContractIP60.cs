namespace Torlafen.Print.Printers.IP60Definitions
{
    using Connection;
    using Connection.Commands;
    using Modules;
    using System;
    using Utilities;

    /// <summary>
    /// This class serves as the implementation of all <see cref="ICommandContract"/> commands for the IP60
    /// </summary>
    internal class CommandContractIP60 : IAlignmentCommands, IEdgeScanCommands, ICartridgeCommands,
        IContinuousFeedCommands, IDeviceInfoCommands, IFlashPageCommands, IFrhhCommands, ILoopUnwinderCommands,
        IProductionCommands, IStockFeedCommands, IUsbSerialCommands, IVirtualButtonCommands
    {
        private byte[] SystemPageCommand { get; } = { 0x1B, 4, 0, 0, 0, 0, 0, 0 };

        public CommandContractIP60(StatusContractIP60 status)
        {
            BackingStatus = status;
        }

        /// <summary>
        /// Holds a reference to the backing storage for updating state
        /// </summary>
        private StatusContractIP60 BackingStatus { get; }

        #region Alignment Commands

        /// <summary>
        /// Sets the <see cref="Offset"/> to use for cutter offsetting
        /// </summary>
        /// <param name="cutterOffset">the offset to use in cutting</param>
        IPrinterCommand IAlignmentCommands.CutterOffset(int cutterOffset)
        {
            return new SystemPageCommand(SystemPageCommand, 16, Convert.ToSByte(cutterOffset));
        }

        /// <summary>
        /// Sets the Printer to use the factory cutter offset
        /// </summary>
        /// <param name="cutterOffset">the factory cutter offset</param>
        IPrinterCommand IAlignmentCommands.FactoryCutterOffset(int cutterOffset)
        {
            return new SystemPageCommand(SystemPageCommand, 7, Convert.ToInt16(cutterOffset));
        }

        /// <summary>
        /// Sets the <see cref="Offset"/> of the factory horizontal offset
        /// </summary>
        /// <param name="horizontalOffset">the factory horizontal offset</param>
        IPrinterCommand IAlignmentCommands.FactoryHorizontalOffset(int horizontalOffset)
        {
            return new SystemPageCommand(SystemPageCommand, 3, Convert.ToInt16(horizontalOffset));
        }

        /// <summary>
        /// Sets the <see cref="Offset"/> of the factory present offset
        /// </summary>
        /// <param name="presentOffset">the factory present offset</param>
        IPrinterCommand IAlignmentCommands.FactoryPresentOffset(int presentOffset)
        {
            return new SystemPageCommand(SystemPageCommand, 5, Convert.ToInt16(presentOffset));
        }

        /// <summary>
        /// Sets the Printer to use the factory top of form offset
        /// </summary>
        /// <param name="topOfFormOffset">the factory top of form offset</param>
        IPrinterCommand IAlignmentCommands.FactoryTopOfFormOffset(int topOfFormOffset)
        {
            return new SystemPageCommand(SystemPageCommand, 1,
                Convert.ToInt16(topOfFormOffset));
        }

        /// <summary>
        /// Sets the <see cref="Offset"/> to use for horizontal offseting
        /// </summary>
        /// <param name="horizontalOffset">the offset to use in horizontal</param>
        IPrinterCommand IAlignmentCommands.HorizontalOffset(int horizontalOffset)
        {
            return new SystemPageCommand(SystemPageCommand, 14,
                Convert.ToSByte(horizontalOffset));
        }

        /// <summary>
        /// Sets the <see cref="Offset"/> to use for present offseting
        /// </summary>
        /// <param name="presentOffset">the offset to use in present</param>
        IPrinterCommand IAlignmentCommands.PresentOffset(int presentOffset)
        {
            return new SystemPageCommand(SystemPageCommand, 15, Convert.ToSByte(presentOffset));
        }

        /// <summary>
        /// Sets the <see cref="Offset"/> to use for Top of Form offseting
        /// </summary>
        /// <param name="topOfFormOffset">the offset to use in Top of Form</param>
        IPrinterCommand IAlignmentCommands.TopOfFormOffset(int topOfFormOffset)
        {
            return new SystemPageCommand(SystemPageCommand, 13, Convert.ToSByte(topOfFormOffset));
        }

        #endregion Alignment Commands

        #region Edge Scan Commands

        /// <summary>
        /// .Enables edge scanning while printing stock
        /// </summary>
        /// <param name="enabled"><c>true</c> to enable; <c>false</c> to disable</param>
        /// <returns>the command to send to the printer</returns>
        IPrinterCommand IEdgeScanCommands.HorizontalScanEnabled(bool enabled)
        {
            return new SystemPageCommand(SystemPageCommand, 34, Convert.ToByte(enabled));
        }

        /// <summary>
        /// Sets the <see cref="Byte"/> count at which horizontal edge scanning will skip
        /// </summary>
        /// <param name="count">the count to use for horizontal scanning</param>
        IPrinterCommand IEdgeScanCommands.HorizontalScanSkipCount(int count)
        {
            return new SystemPageCommand(SystemPageCommand, 29, Convert.ToByte(count));
        }

        #endregion Edge Scan Commands

        #region  Cartrigge Station Commands

        /// <summary>
        ///  Sets the number of labels to print before performing a maintenance spit
        /// </summary>
        /// <param name="secondFrequency">the number of labels between maintenance spits</param>
        IPrinterCommand ICartridgeCommands.MaintenanceSpitsFrequency(byte secondFrequency)
        {
            return new SystemPageCommand(SystemPageCommand, 20, secondFrequency);
        }

        /// <summary>
        /// Sets the number of labels to print before performing a maintenance wipe
        /// </summary>
        /// <param name="pageFrequency">the number of labels between maintenance wipes</param>
        IPrinterCommand ICartridgeCommands.MaintenanceWipesFrequency(int pageFrequency)
        {
            return new SystemPageCommand(SystemPageCommand, 31, Convert.ToByte(pageFrequency));
        }

        /// <summary>
        /// Sets the timeout (in seconds) to wait after the printer last printed the cartridge before capping
        /// </summary>
        /// <param name="secondTimeout">The timeout in seconds</param>
        IPrinterCommand ICartridgeCommands.PenCapTimeout(int secondTimeout)
        {
            return new SystemPageCommand(SystemPageCommand, 17, Convert.ToInt16(secondTimeout));
        }

        /// <summary>
        /// Suppresses alignment requests due to cartridge replacement
        /// </summary>
        /// <param name="suppress">true to suppress alignment; <code>false</code> to restore alignment</param>
        IPrinterCommand ICartridgeCommands.SuppressAlignment(bool suppress)
        {
            return SetSystemModeCommand(SystemModeFlags.ShowAlignmentNeeded, !suppress, BackingStatus.SystemModeIP60);
        }

        #endregion Cartrigge Station Commands

        #region Continuous feed

        IPrinterCommand IContinuousFeedCommands.StripSize(byte counts)
        {
            return new SystemPageCommand(SystemPageCommand, 28, counts);
        }

        #endregion Continuous feed

        #region Loop Unwinder

        /// <summary>
        /// Enables the loop feature of the printer
        /// </summary>
        /// <returns>the <see cref="IPrinterCommand"/> to send to the printer</returns>
        IPrinterCommand ILoopUnwinderCommands.SetEnableLoopCreation(bool enabled)
        {
            return SetSystemModeCommand(SystemModeFlags.FeedPrintLength, enabled, BackingStatus.SystemModeIP60);
        }

        #endregion Loop Unwinder

        #region Flash Page

        /// <summary>
        /// Requests the flash page data block from the printer
        /// </summary>
        /// <returns>the <see cref="IPrinterCommand"/> to send to the printer</returns>
        IPrinterCommand IFlashPageCommands.GetFlashPageData()
        {
            return Hc11Command.OneByte(0x12, 2);
        }

        /// <summary>
        /// Sends the passed in flash page data block to store
        /// </summary>
        /// <param name="data">the <see cref="FlashPageDataBlock"/> to store in the printer</param>
        /// <returns>the <see cref="IPrinterCommand"/> to send to the printer</returns>
        IPrinterCommand IFlashPageCommands.SendFlashPageData(FlashPageDataBlock data)
        {
            var command = Hc11Command.OneByte(0x11, 2);
            return new FlashPageDataCommand(command, data);
        }

        #endregion Flash Page

        #region Device Info

        /// <summary>
        /// Gets the command used to set to factory defaults
        /// </summary>
        /// <returns>the command to send to the printer</returns>
        IPrinterCommand IDeviceInfoCommands.ResetFactoryDefaultCommand()
        {
            var bytes = new byte[] { 0x1B, 0x04, 0x15, 0, 0, 0, 0, 0 };

            return new PrinterCommand(bytes, true);
        }

        /// <summary>
        /// Gets the command used to flush alignment offsets in the printer catridge memory to the flash page
        /// </summary>
        /// <returns>the command to send to the printer</returns>
        IPrinterCommand IDeviceInfoCommands.SetFactoryDefaultCommand()
        {
            var bytes = new byte[] { 0x1B, 0x04, 0x16, 0, 0, 0, 0, 0 };

            return new PrinterCommand(bytes, true);
        }

        IPrinterCommand IDeviceInfoCommands.SystemModelOemCommand(byte modelNumber, byte oem, short oemCartridge)
        {
            var oemHigh = (byte)((oemCartridge & 0xFF00) >> 8);
            var oemLow = (byte)(oemCartridge & 0x00FF);
            var bytes = new byte[] { 0x1B, 0x04, 0x17, modelNumber, oem, oemHigh, oemLow, 0 };

            return new PrinterCommand(bytes, true);
        }

        #endregion Device Info

        #region Frhh

        IPrinterCommand IFrhhCommands.SetHorizontalFrhhCommand(int value)
        {
            return new SystemPageCommand(SystemPageCommand, 36, Convert.ToSByte(value));
        }

        IPrinterCommand IFrhhCommands.SetVerticalFrhhCommand(int value)
        {
            return new SystemPageCommand(SystemPageCommand, 38, Convert.ToSByte(value));
        }

        #endregion Frhh

        #region Production Commands

        /// <summary>
        /// Tests the XY axis mechanism
        /// </summary>
        IPrinterCommand IProductionCommands.CarrierMechanismTestCommand()
        {
            var bytes = new byte[] { 0x1B, 0x04, 0x29, 0, 0, 0, 0, 0 };

            return new PrinterCommand(bytes, true);
        }

        /// <summary>
        /// Clears all change counts
        /// </summary>
        IPrinterCommand IProductionCommands.ClearChangeCountsCommand()
        {
            var bytes = new byte[] { 0x1B, 0x04, 0x14, 0, 0, 0, 0, 0 };

            return new PrinterCommand(bytes, true);
        }

        /// <summary>
        /// Tests the Z axis (feed) mechanism
        /// </summary>
        IPrinterCommand IProductionCommands.FeedMechanismTestCommand()
        {
            var bytes = new byte[] { 0x1B, 0x04, 0x30, 0, 0, 0, 0, 0 };

            return new PrinterCommand(bytes, true);
        }

        #endregion Production Commands

        #region Stock Feed

        /// <summary>
        /// Feed stock by the amount specified
        /// </summary>
        /// <param name="dpiDistance">the amount of stock to feed in dpi</param>
        /// <param name="direction">the direction to feed the stock</param>
        IPrinterCommand IStockFeedCommands.DoFeedMovement(int dpiDistance, FeedDirection direction)
        {
            var highLow = (byte)0x00;
            const byte MoveSpeed = 20;
            var distance = ByteUtilities.GetTwoByteSequence(dpiDistance);

            switch (direction)
            {
                case FeedDirection.Reverse:
                    highLow = 0x80;
                    break;

                default:
                    break;
            }

            byte[] bytes = { 0x1B, 0x04, 0x25, highLow, MoveSpeed, distance[0], distance[1], 0 };
            return new PrinterCommand(bytes, true);
        }

        /// <summary>
        /// Feed stock by a small amount and measure the amount to determine PaperOut distance
        /// </summary>
        IPrinterCommand IStockFeedCommands.PaperOutCalibrationCommand()
        {
            byte[] bytes = { 0x1B, 0x04, 0x19, 0, 0, 0, 0, 0 };

            return new PrinterCommand(bytes, true);
        }

        /// <summary>
        /// Changes the feed motor speed for stock alignment and re-rolling loops
        /// </summary>
        /// <param name="speed">the feed speed to use</param>
        /// <returns>the command to send to the printer</returns>
        IPrinterCommand IStockFeedCommands.SetFeedSpeedCommand(int speed)
        {
            return new SystemPageCommand(SystemPageCommand, 21, Convert.ToByte(speed));
        }

        /// <summary>
        /// Sets the maximum length to search when performing alignment
        /// </summary>
        /// <param name="length">the search length</param>
        /// <returns>the command to send to the printer</returns>
        IPrinterCommand IStockFeedCommands.SetMaxSearchLengthCommand(int length)
        {
            return new SystemPageCommand(SystemPageCommand, 30, Convert.ToByte(length));
        }

        /// <summary>
        /// Sets the Stock present mode
        /// </summary>
        /// <param name="mode">the stock present mode to use</param>
        IPrinterCommand IStockFeedCommands.SetPresentModeCommand(StockPresentMode mode)
        {
            return new SystemPageCommand(SystemPageCommand, 32, (byte)mode);
        }

        /// <summary>
        /// Sets the number of label onto print before initiating a present
        /// </summary>
        /// <param name="numLabels">the number of labels before presenting to trigger</param>
        IPrinterCommand IStockFeedCommands.SetPresentOnCountCommand(int numLabels)
        {
            return new SystemPageCommand(SystemPageCommand, 26, Convert.ToByte(numLabels));
        }

        /// <summary>
        /// Sets the amount of time to wait after printing before feeding to present
        /// </summary>
        /// <param name="seconds">the number of seconds to wait</param>
        IPrinterCommand IStockFeedCommands.SetPresentTimerCommand(int seconds)
        {
            return new SystemPageCommand(SystemPageCommand, 19, Convert.ToByte(seconds));
        }

        /// <summary>
        /// Sets the feed motor's print speed
        /// </summary>
        /// <param name="speed">the print speed motor setting [1..100]</param>
        IPrinterCommand IStockFeedCommands.SetPrintSpeedCommand(int speed)
        {
            return new SystemPageCommand(SystemPageCommand, 22, Convert.ToByte(speed));
        }

        /// <summary>
        /// Sets the feed motor's reverse speed
        /// </summary>
        /// <param name="speed">the reverse speed motor setting [1..100]</param>
        IPrinterCommand IStockFeedCommands.SetReverseSpeedCommand(int speed)
        {
            return new SystemPageCommand(SystemPageCommand, 23, Convert.ToByte(speed));
        }

        /// <summary>
        /// Sets the feed motor's speed for roll feeding
        /// </summary>
        IPrinterCommand IStockFeedCommands.SetRollFeedSpeedCommand(int speed)
        {
            return new SystemPageCommand(SystemPageCommand, 48, Convert.ToByte(speed));
        }

        /// <summary>
        /// Toggles the cutter state
        /// </summary>
        IPrinterCommand IStockFeedCommands.ToggleCutterCommand()
        {
            return new PrinterCommand(CutterTestCommand(0), true);
        }

        #endregion Stock Feed

        #region Test Commands

        /// <summary>
        /// Gets the byte sequence to use for toggling the cutter
        /// </summary>
        /// <param name="type">the command to perform on the cutter</param>
        private byte[] CutterTestCommand(byte type)
        {
            byte[] bytes = { 0x1B, 0x04, 0x2D, type, 0, 0, 0, 0 };

            return bytes;
        }

        #endregion Test Commands

        #region Usb Serial Commands

        /// <summary>
        /// Sets the USB Serial Number
        /// </summary>
        /// <param name="value">the USB serial number to set in the printer</param>
        IPrinterCommand IUsbSerialCommands.SetUsbSerialNumber(string value)
        {
            if (value.Length != 3)
                throw new ArgumentException("Can only be 3 digit string");

            byte[] bytes = { 0x1B, 0x04, 0x0C, (byte)value[0], (byte)value[1],
                (byte)value[2], 0, 0 };

            return new PrinterCommand(bytes, true);
        }

        #endregion Usb Serial Commands

        #region Virtual Button Commands

        /// <summary>
        /// Gets the proper Hc11 state to follow the Feed button process.
        /// </summary>
        /// <returns>the <see cref="IPrinterCommand"/>that follows the proper button sequence for labelers</returns>
        IPrinterCommand IVirtualButtonCommands.FeedButtonCommand()
        {
            return new PrinterCommand(ButtonCommand(4), true);
        }

        /// <summary>
        /// Gets the proper Hc11 state to follow the Pause button process.
        /// </summary>
        /// <returns>the <see cref="IPrinterCommand"/>that follows the proper button sequence for labelers</returns>
        IPrinterCommand IVirtualButtonCommands.PauseButtonCommand()
        {
            return new PrinterCommand(ButtonCommand(2), true);
        }

        /// <summary>
        /// Gets the proper Hc11 state to follow the Unload button process.
        /// </summary>
        /// <returns>the <see cref="IPrinterCommand"/>that follows the proper button sequence for labelers</returns>
        IPrinterCommand IVirtualButtonCommands.UnloadButtonCommand()
        {
            return new PrinterCommand(ButtonCommand(8), true);
        }

        /// <summary>
        /// Gets the button command buffer bytes
        /// </summary>
        /// <param name="buttonId">the button id of the button to simulate</param>
        private byte[] ButtonCommand(byte buttonId)
        {
            byte[] buffer = { 0x1B, 0x04, 0x23, buttonId, 0, 0, 0, 0 };

            return buffer;
        }

        #endregion Virtual Button Commands

        #region Private Methods

        private IPrinterCommand SetSystemModeCommand(SystemModeFlags flag, bool enable, SystemModeFlags currentMode)
        {
            byte value;
            if (enable)
            {
                value = (byte)(currentMode | flag);
            }
            else
            {
                value = (byte)(currentMode & ~flag);
            }

            return new SystemPageCommand(SystemPageCommand, 27, value);
        }

        #endregion Private Methods
    }
}
