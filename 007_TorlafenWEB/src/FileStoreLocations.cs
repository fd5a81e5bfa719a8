/*
 * Supplies default file-store locations for installer updates (a network share and a download
 * base), the fixed manifest file name, and a helper that returns a temp subfolder for installer
 * files, created on demand.
 */
using Torlafen.Common.Logging;
using System;
using System.IO;

namespace Torlafen.WEB
{
    public class FileStoreLocations
    {
        public string NetworkLocation { get; set; } = @"\\fileserver.example\Software_Testing\RTT\WEB";

        public string DownloadLocation { get; set; } = "https://updates.example/downloads/Updates/TorlafenPrintHub/Windows/";
        public string ManifestFile { get { return "InstallerManifest.json"; } }

#warning This is not needed to determine which URI to use for the FileStore
        [Obsolete("This is not needed to determine which URI to use for the FileStore")]
        public string GetInstallerTempPath()
        {
            var path = Path.Combine(Path.GetTempPath(), "Torlafen.Installer");
            // Makes sure the returned folder exists before callers write into it.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return path;
        }
    }
}
