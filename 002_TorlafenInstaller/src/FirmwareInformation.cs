/*
 * Pairs a manifest firmware entry with a checker that reads the version currently on the device,
 * so the target version and the installed version can be compared.
 */
using Torlafen.Installer.Manifest;
using Torlafen.Print;
using System;

namespace Torlafen.Installer {
    public class FirmwareInformation : IInstallationInfo {

        public FirmwareInformation(VersionEntry manifestEntry, PrinterModel model, FirmwareVersionChecker getCurrentVersion) {
            ManifestEntry = manifestEntry;
            this.Model = model;
            VersionChecker = getCurrentVersion;
        }

        /// <summary>
        /// Only Priority is set here, so a subclass using this constructor must override
        /// ManifestEntry and GetInstalledVersion, which otherwise rely on unset members.
        /// </summary>
        protected FirmwareInformation(VersionPriority priority) {
            Priority = priority;
        }

        public virtual VersionEntry ManifestEntry { get; }
        public FirmwareVersionChecker VersionChecker { get; }
        public PrinterModel Model { get; }
        public VersionPriority Priority { get; }
        public bool ShouldInstall { get; set; }

        public Version Version => ManifestEntry.GetVersion(Priority);

        public virtual Version GetInstalledVersion() => VersionChecker.GetVersion();
    }
}
