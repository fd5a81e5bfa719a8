/*
 * Describes a runtime install target built from one version string. The string is parsed once and
 * wrapped in a manifest entry with a single version record. That version is then checked against
 * the machine to decide whether to install it.
 */
using System;
using System.Collections.Generic;
using Operations.DotNet;
using Torlafen.Installer.Manifest;

namespace Torlafen.Installer {
    public class DotNetInformation : IInstallationInfo {

        public DotNetInformation(string versionString) {
            VersionString = versionString;
            Version = DotNetVersions.ParseVersion(VersionString);
            ManifestEntry = new VersionEntry {
                ReleaseVersion = this.Version,
                VersionInfoCollection = new List<VersionInfo> {
                    new VersionInfo(this.Version, "Initial version, generated"),
                },
            };
            ShouldInstall = GetInstalledVersion() is null;
        }

        public VersionEntry ManifestEntry { get; }
        public bool ShouldInstall { get; set; }
        public Version Version { get; }
        public string VersionString { get; }

        /// <summary>
        /// Reports the parsed manifest version itself when that version is present, never some
        /// other installed build; null means it is absent.
        /// </summary>
        public Version GetInstalledVersion() => DotNetVersions.IsVersionInstalled(VersionString) ? this.Version :
            null;
    }
}
