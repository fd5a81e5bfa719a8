using System.Collections.Generic;

namespace Torlafen.Installer.Manifest
{
    /// <summary>
    /// The software section of the manifest.
    /// </summary>
    public class SoftwareManifest
    {
        public List<SoftwareManifestEntry> Entries { get; set; } = new List<SoftwareManifestEntry>();
    }
}
