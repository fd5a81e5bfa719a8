/*
 * Describes the core-chip firmware of one printer. It pairs the HC11 entry from the printer's
 * manifest entry with the version the printer itself reports.
 */
namespace Torlafen.Installer
{
    using Torlafen.Installer.Manifest;
    using Torlafen.Print;
    using Torlafen.Print.Modules;
    using System;

    public class Hc11FirmwareInformation : FirmwareInformation
    {
        public Hc11FirmwareInformation(ITorlafenPrinter printer, PrinterManifestEntry printerEntry, VersionPriority priority)
            : base(priority)
        {
            this.Printer = printer;
            this.ManifestEntry = printerEntry.HC11;
            // ShouldInstall is worked out once, here. This happens after Printer and ManifestEntry
            // are assigned, because GetInstalledVersion reads Printer.
            base.ShouldInstall = !this.IsUpToDate();
        }

        public override VersionEntry ManifestEntry { get; }

        public ITorlafenPrinter Printer { get; }

        public override Version GetInstalledVersion()
        {
            // Printer is cast to IHaveCoreChip. A printer that lacks that interface throws
            // InvalidCastException here.
            return ((IHaveCoreChip)this.Printer).CoreFirmware.FirmwareVersion.Version;
        }
    }
}
