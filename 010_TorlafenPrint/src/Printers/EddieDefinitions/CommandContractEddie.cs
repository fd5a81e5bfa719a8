using Torlafen.Common.Units;
using Torlafen.Print.Connection;
using Torlafen.Print.Utilities;
using Torlafen.Print.Modules;
using System;
namespace Torlafen.Print.Printers.EddieDefinitions
{
    internal class CommandContractEddie : IFlashPageCommands, IDeviceInfoCommands, IUsbSerialCommands, ICartridgeCommands
    {
        internal CommandContractEddie(IStatusEddie backingStatus)
        {
            BackingStatus = backingStatus;
        }

        private IStatusEddie BackingStatus { get; }

        internal byte[] SystemPageCommand { get; } = { 0x1B, 0x04, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        Print.Connection.IPrinterCommand IFlashPageCommands.GetFlashPageData()
            => Hc11Command.OneByte(18, 2);


        Print.Connection.IPrinterCommand IFlashPageCommands.SendFlashPageData(FlashPageDataBlock data)
        {
            var command = Hc11Command.OneByte(17, 2);
            return new FlashPageDataCommand(command, data);
        }

        Print.Connection.IPrinterCommand IDeviceInfoCommands.ResetFactoryDefaultCommand()
            => Hc11Command.NoValue(21);

        Print.Connection.IPrinterCommand IDeviceInfoCommands.SetFactoryDefaultCommand()
            => Hc11Command.NoValue(22);

        Print.Connection.IPrinterCommand IDeviceInfoCommands.SystemModelOemCommand(byte modelNumber, byte OEM, short oemCartridge)
        {
            var cartridgeHigh = (byte) (oemCartridge >> 8);
            var cartridgeLow = (byte)(oemCartridge & byte.MaxValue);
            return Hc11Command.FourBytes(23, modelNumber, OEM, cartridgeHigh, cartridgeLow);
        }

        Print.Connection.IPrinterCommand IUsbSerialCommands.SetUsbSerialNumber(string value)
        {
            if (value.Length != 3)
                throw new ArgumentException("Can only be 3 digit string");

            byte[] serialBytes = {
                0x1B, 0x04, 0x0C,  (byte)value[0], (byte)value[1], (byte)value[2], 0, 0,
            };
            return new PrinterCommand(serialBytes, true);
        }

        #region ConfigureLed
        public Print.Connection.IPrinterCommand CabinetLedControl(byte value)
            => new SystemPageCommand(SystemPageCommand, 37, value);

        /// <summary>
        /// Amount to offset the cookie tray for lifting onto the printer.
        /// </summary>
        public Print.Connection.IPrinterCommand CookieTrayLiftAdder(sbyte value)
            => new SystemPageCommand(SystemPageCommand, 28, value);

        /// <summary>
        /// A factory Cookie Tray positional Horizontal offset. The factory offset applies after the tray is placed
        /// on the printer.
        /// </summary>
        public Print.Connection.IPrinterCommand FactoryTopOfCookieHorizontalOffset(ushort offset)
            => new SystemPageCommand(SystemPageCommand, 3, offset);

        /// <summary>
        /// A factory Cookie Tray positional Vertical offset. The factory offset applies after the tray is placed
        /// on the printer.
        /// </summary>
        public Print.Connection.IPrinterCommand FactoryTopOfCookieOffset(ushort offset)
            => new SystemPageCommand(SystemPageCommand, 1, offset);

        /// <summary>
        /// A factory offset for the disc rotation. The factory offset applies after the tray has been rotated.
        /// </summary>
        public Print.Connection.IPrinterCommand FactoryTrayRotationOffset(ushort offset)
            => new SystemPageCommand(SystemPageCommand, 7, offset);

        public Print.Connection.IPrinterCommand PositionsOnRotationTray(byte positions)
            => new SystemPageCommand(SystemPageCommand, 26, positions);

        public Print.Connection.IPrinterCommand SetFeedSpeedCommand(int speed)
            => new SystemPageCommand(SystemPageCommand, 21, Convert.ToByte(speed));

        public Print.Connection.IPrinterCommand SetReverseSpeedCommand(int speed)
            => new SystemPageCommand(SystemPageCommand, 23, Convert.ToByte(speed));

        /// <summary>
        /// A user offset for Top of Cookie position in the horizontal (X) direction. The user offset has
        /// changeable value and is associated with a user.
        /// </summary>
        public Print.Connection.IPrinterCommand UserTopOfCookieHorizontalOffset(sbyte offset)
            => new SystemPageCommand(SystemPageCommand, 14, offset);

        /// <summary>
        /// A user offset for Top of Cookie position in the vertical (Y) direction. The user offset has
        /// changeable value and is associated with a user.
        /// </summary>
        public Print.Connection.IPrinterCommand UserTopOfCookieOffset(sbyte offset)
            => new SystemPageCommand(SystemPageCommand, 13, offset);

        /// <summary>
        /// A user offset for the media rotation tray. The user offset has changeable value and is associated 
        /// with a user.
        /// </summary>
        public Print.Connection.IPrinterCommand UserTrayRotation(sbyte rotationDegree)
            => new SystemPageCommand(SystemPageCommand, 16, rotationDegree);

        #endregion

        internal Print.Connection.IPrinterCommand SetFanOnTime(byte seconds)
            => new SystemPageCommand(SystemPageCommand, 35, seconds);

        internal Print.Connection.IPrinterCommand SetInitializeCarouselOnResetCommand(bool enabled)
            => new SystemPageCommand(SystemPageCommand, 27, StatusUtility.GetFlagValue((byte) Eddie1.InitializeDisc, enabled, (byte)BackingStatus.SystemModeEddie));

        internal Print.Connection.IPrinterCommand SetLedBlueCabinetIntensity(byte intensity)
            => new SystemPageCommand(SystemPageCommand, 48, intensity);

        internal Print.Connection.IPrinterCommand SetLedGreenCabinetIntensity(byte intensity)
            => new SystemPageCommand(SystemPageCommand, 49, intensity);

        internal Print.Connection.IPrinterCommand SetLedPauseIntensity(byte intensity)
            => new SystemPageCommand(SystemPageCommand, 51, intensity);

        internal Print.Connection.IPrinterCommand SetLedPowerIntensity(byte intensity)
            => new SystemPageCommand(SystemPageCommand, 50, intensity);

        internal Print.Connection.IPrinterCommand SetStopPrintingOnInkLow(bool enabled)
            => new SystemPageCommand(SystemPageCommand, 27, StatusUtility.GetFlagValue((byte)Eddie1.InkOnPause, enabled, (byte)BackingStatus.SystemModeEddie));

        internal Print.Connection.IPrinterCommand SetTopOfCookieScanSkipCommand(bool skip)
            => new SystemPageCommand(SystemPageCommand, 27, StatusUtility.GetFlagValue((byte)Eddie1.SkipMediaSensor, skip, (byte)BackingStatus.SystemModeEddie));

        #region CartridgeCommands
        Print.Connection.IPrinterCommand ICartridgeCommands.MaintenanceSpitsFrequency(byte secondFrequency)
            => new SystemPageCommand(SystemPageCommand, 20, secondFrequency);

        Print.Connection.IPrinterCommand ICartridgeCommands.MaintenanceWipesFrequency(int pageFrequency)
            => new SystemPageCommand(SystemPageCommand, 31, Convert.ToByte(pageFrequency));

        Print.Connection.IPrinterCommand ICartridgeCommands.PenCapTimeout(int secondTimeout)
            => new SystemPageCommand(SystemPageCommand, 17, Convert.ToInt16(secondTimeout));

        Print.Connection.IPrinterCommand ICartridgeCommands.SuppressAlignment(bool suppress)
            => new SystemPageCommand(SystemPageCommand, 27, StatusUtility.GetFlagValue((byte)Eddie1.SuppressAlignment, suppress, (byte)BackingStatus.SystemModeEddie));
        #endregion

        internal Print.Connection.IPrinterCommand UserCookiePauseCount(byte consecutiveCookieCount)
            => new SystemPageCommand(SystemPageCommand, 29, consecutiveCookieCount);
    }
}
