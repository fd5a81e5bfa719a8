/*
 * Holds install records for both PT Create editions. The settable Version chooses which record the
 * installed-version query and CurrentInstallation report, while the base class is given the
 * standard record.
 */
using System;
using Torlafen.Installer.Implementations;
using Torlafen.Installer.Manifest;

namespace Torlafen.Installer
{
    public class PTCreateInformation : SoftwareInformation
    {
        public PTCreateInformation(SoftwareTitle title, VersionPriority priority,
            SoftwareManifestEntry manifestEntry, InstalledSoftwareInfo standardInfo, InstalledSoftwareInfo proInfo, bool required)
            : base(title, priority, manifestEntry, standardInfo)
        {
            StandardInfo = standardInfo;
            ProInfo = proInfo;
        }

        public InstalledSoftwareInfo StandardInfo { get; }
        public InstalledSoftwareInfo ProInfo { get; }

        public override Version GetInstalledVersion()
        {
            // Version can change after construction, so the record is chosen again on each call
            // instead of being fixed once.
            return Version == PTCreateVersion.Pro ? ProInfo.GetInstalledVersion() : StandardInfo.GetInstalledVersion();
        }

        public override InstalledSoftwareInfo CurrentInstallation => Version == PTCreateVersion.Pro ? ProInfo : StandardInfo;

        public PTCreateVersion Version { get; set; }
    }
}
