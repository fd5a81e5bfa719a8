/*
 * Describes a printer's interface-chip firmware. It pairs the STM32 manifest entry with the
 * version the interface firmware reports. The printer is typed as IHaveInterfaceChip, so no cast
 * is needed.
 */
namespace Torlafen.Installer
{
    using Torlafen.Installer.Manifest;
    using Torlafen.Print;
    using Torlafen.Print.Modules;
    using System;

    public class Stm32FirmwareInformation : FirmwareInformation
    {
        public Stm32FirmwareInformation(IHaveInterfaceChip printer, PrinterManifestEntry printerEntry, VersionPriority priority)
            : base(priority)
        {
            this.Printer = printer;
            this.ManifestEntry = printerEntry.STM32;
            // Decided once, after Printer and ManifestEntry are set, because GetInstalledVersion
            // reads Printer.
            base.ShouldInstall = !this.IsUpToDate();
        }

        public override VersionEntry ManifestEntry { get; }

        public IHaveInterfaceChip Printer { get; }

        public override Version GetInstalledVersion()
        {
            return this.Printer.InterfaceFirmware.FirmwareVersion.Version;
        }
    }
}
