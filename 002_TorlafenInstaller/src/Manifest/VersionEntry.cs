/*
 * Holds a component's release version and its listed versions with notes; GetVersion picks the one
 * a VersionPriority names.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Installer.Manifest
{
    /// <summary>
    /// The versions the manifest lists for one component.
    /// </summary>
    public class VersionEntry
    {
        public Version ReleaseVersion { get; set; }

        public List<VersionInfo> VersionInfoCollection { get; set; }

        public Version GetVersion(VersionPriority priority)
        {
            // Release is the only priority handled; any other value throws.
            return priority switch
            {
                VersionPriority.Release => ReleaseVersion,
                _ => throw new ArgumentOutOfRangeException(nameof(priority)),
            };
        }
    }
}
