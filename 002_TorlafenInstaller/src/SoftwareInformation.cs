/*
 * Pairs a software title's manifest entry with what is currently installed, and reports the
 * manifest version chosen by the given priority. ShouldInstall starts as the opposite of
 * IsUpToDate, evaluated once during construction.
 */
using Torlafen.Installer.Implementations;
using Torlafen.Installer.Manifest;
using System;
using System.Collections.Generic;

namespace Torlafen.Installer
{
    public class SoftwareInformation : IInstallationInfo
    {
        public SoftwareInformation(
            SoftwareTitle title,
            VersionPriority priority,
            SoftwareManifestEntry manifestEntry,
            InstalledSoftwareInfo info)
        {
            Title = title;
            Priority = priority;
            CurrentInstallation = info;
            ManifestEntry = manifestEntry;
            DotNetVersions = manifestEntry.DotNetVersion;
            // Computed once, so it does not follow later changes. Callers may overwrite it through
            // the public setter.
            ShouldInstall = !this.IsUpToDate();
        }

        public virtual InstalledSoftwareInfo CurrentInstallation { get; }

        public IEnumerable<string> DotNetVersions { get; }

        public VersionEntry ManifestEntry { get; }

        public bool ShouldInstall { get; set; }

        public SoftwareTitle Title { get; }

        /// <summary>
        /// Re-evaluated on each read from the manifest entry using the stored priority.
        /// </summary>
        public Version Version => ManifestEntry.GetVersion(Priority);

        private VersionPriority Priority { get; }

        public virtual Version GetInstalledVersion() => CurrentInstallation.GetInstalledVersion();

        public override string ToString() => $"{Title}";
    }
}
