/*
 * Describes the driver for a printer model. The target version comes from the manifest entry at
 * the given priority, and the installed version is the highest one found in the driver store.
 * ShouldInstall is decided once, at construction.
 */
namespace Torlafen.Installer
{
    using Torlafen.Installer.Manifest;
    using Torlafen.Print;
    using Torlafen.Print.Modules;
    using System;
    using System.Linq;

    public class PrinterDriverInformation : IInstallationInfo
    {
        public PrinterDriverInformation(string hardwareId, PrinterModel model, VersionEntry driverVersionEntry, VersionPriority priority)
        {
            this.HardwareID = hardwareId;
            this.Model = model;
            this.InstalledDriverInfo = model.GetDriverInfo();
            this.ManifestEntry = driverVersionEntry;
            this.Priority = priority;
            // Runs last, because IsUpToDate may read the manifest entry, priority and installed
            // driver info assigned above.
            this.ShouldInstall = !this.IsUpToDate();
        }

        public string HardwareID { get; }

        public IDriverInfo InstalledDriverInfo { get; }

        public bool IsRequired => true;

        public VersionEntry ManifestEntry { get; }

        public PrinterModel Model { get; }

        public bool ShouldInstall { get; set; }

        /// <summary>
        /// Worked out on each access from ManifestEntry and the stored priority.
        /// </summary>
        public Version Version => this.ManifestEntry.GetVersion(this.Priority);

        private VersionPriority Priority { get; }

        public Version GetInstalledVersion()
        {
            // Max over reference-type values returns null for an empty sequence, so a model with
            // no stored driver package yields null.
            return this.InstalledDriverInfo.GetDriverStoreVersions().Select(d => d.Version).Max();
        }
    }
}
