using System.Collections.Generic;

namespace Torlafen.Installer.Manifest
{
    /// <summary>
    /// A software title in the manifest. Name matches a SoftwareTitle; DotNetVersion lists the .NET
    /// versions the title needs.
    /// </summary>
    public class SoftwareManifestEntry : VersionEntry
    {
        public string Name { get; set; }

        public IEnumerable<string> DotNetVersion { get; set; }
    }
}
