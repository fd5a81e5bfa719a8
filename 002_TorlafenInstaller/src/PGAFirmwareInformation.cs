/*
 * Describes a printer's PGA firmware. It pairs the PGA manifest entry with the version the core
 * chip reports, and decides at construction whether an update is needed.
 */
namespace Torlafen.Installer
{
    using Torlafen.Installer.Manifest;
    using Torlafen.Print;
    using Torlafen.Print.Modules;
    using System;

    public class PGAFirmwareInformation : FirmwareInformation
    {
        public PGAFirmwareInformation(ITorlafenPrinter printer, PrinterManifestEntry printerEntry, VersionPriority priority)
            : base(priority)
        {
            this.Printer = printer;
            this.ManifestEntry = printerEntry.PGA;
            base.ShouldInstall = !this.IsUpToDate();
        }

        public override VersionEntry ManifestEntry { get; }

        public ITorlafenPrinter Printer { get; }

        public override Version GetInstalledVersion()
        {
            // The PGA version is widened into a two-part Version, so 7 becomes 7.0. A printer not
            // implementing IHaveCoreChip throws InvalidCastException.
            return new Version(((IHaveCoreChip)this.Printer).CoreFirmware.PgaVersion, 0);
        }
    }
}
