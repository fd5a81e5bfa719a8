/*
 * Chooses, from the transfer mode, how a relative resource is fetched into a local working folder.
 * Web mode yields a WebObject that downloads from the locations' download root, and any other mode
 * yields a NetworkObject that reads from the network share. The destination folder and the
 * zip-extraction switch are read when each object is created, so later changes don't affect
 * objects already made.
 */
using Torlafen.Common.Logging;
using Torlafen.WEB.Locations;
using System;
using System.IO;

namespace Torlafen.WEB
{
    public class FileStore : IFileStore
    {
        public bool ExtractZipFiles { get; set; } = true;

        public FileStore(IFileStoreLocations fileStoreLocations, ITrace trace, FileStoreTransferMode mode)
        {
            FileStoreLocations = fileStoreLocations;
            Trace = trace;
            Mode = mode;
        }

        public string CustomDestination { get; set; }

        /// <summary>
        /// Resolves to a fixed subfolder of the user temp path plus WAN or LAN, depending on the
        /// mode; any other mode throws InvalidOperationException.
        /// </summary>
        public string DefaultDestination {
            get
            {
                string basePath = GetInstallerTempPath();
                return Mode switch 
                {
                    FileStoreTransferMode.Web => Path.Combine(basePath, "WAN"),
                    FileStoreTransferMode.LocalNetwork => Path.Combine(basePath, "LAN"),
                    _ => throw new InvalidOperationException()
                };
            }
        }

        public static string GetInstallerTempPath()
        {
            return Path.Combine(Path.GetTempPath(), "Torlafen.Installer");
        }
        public ITrace Trace { get; }
        public IFileStoreLocations FileStoreLocations { get; }

        public FileStoreTransferMode Mode { get; }

        public IFileStoreObject CreateFileStoreObject(string file)
        {
            // A null or empty CustomDestination falls back to DefaultDestination.
            string destination = String.IsNullOrEmpty(CustomDestination) ? DefaultDestination : CustomDestination;
            return Mode == FileStoreTransferMode.Web
                ? new WebObject(file, FileStoreLocations, Trace, destination) { ExtractZipFiles = ExtractZipFiles }
                : new NetworkObject(file, FileStoreLocations, Trace, destination) { ExtractZipFiles = ExtractZipFiles };
        }
    }
}
