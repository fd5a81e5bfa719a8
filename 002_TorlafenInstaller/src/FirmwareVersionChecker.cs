using System;
using Torlafen.Print;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Autoloader;

namespace Torlafen.Installer
{
    /// <summary>
    /// Reads the installed version of one firmware part of a printer, or of its cassette autoloader.
    /// Gives null when the device has no such part.
    /// </summary>
    public class FirmwareVersionChecker
    {
        public FirmwareVersionChecker(ITorlafenPrinter printer, FirmwareUpdateTypes updateType, DeviceLevel level = DeviceLevel.Printer)
        {
            Printer = printer;
            UpdateType = updateType;
            Level = level;
        }

        private ITorlafenPrinter Printer { get; }

        private FirmwareUpdateTypes UpdateType { get; }

        private DeviceLevel Level { get; }

        public Version GetVersion()
        {
            object device = Level == DeviceLevel.Cassette ? ((ICassettePrinter)Printer).AutoloaderDevice : Printer;
            return UpdateType switch
            {
                FirmwareUpdateTypes.HC11 => (device as IHaveCoreChip)?.CoreFirmware.FirmwareVersion.Version,
                FirmwareUpdateTypes.PGA => device is IHaveCoreChip core ? new Version(core.CoreFirmware.PgaVersion, 0) : null,
                FirmwareUpdateTypes.STM32 => (device as IHaveInterfaceChip)?.InterfaceFirmware.FirmwareVersion.Version,
                _ => throw new ArgumentOutOfRangeException(nameof(UpdateType)),
            };
        }
    }
}
