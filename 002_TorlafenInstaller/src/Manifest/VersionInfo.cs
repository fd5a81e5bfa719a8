using System;

namespace Torlafen.Installer.Manifest
{
    /// <summary>
    /// One version of a component listed in the manifest, with its notes.
    /// </summary>
    public class VersionInfo
    {
        public VersionInfo(Version version, string notes)
        {
            Version = version;
            Notes = notes;
        }

        public Version Version { get; }

        public string Notes { get; }
    }
}
