/*
 * Fetches a resource from the network share named by the locations. When extraction is on, a zip
 * is unpacked straight from the share into the destination; anything else is copied there. The
 * download progress listener is accepted only to fit the shared signature and is ignored.
 */
using Torlafen.Common.Logging;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Torlafen.WEB
{
    public sealed class NetworkObject : FileStoreObject, IFileStoreObject
    {
        public NetworkObject(string relativeFilePath, Locations.IFileStoreLocations fileStoreLocations, ITrace trace, string destination) 
            : base(relativeFilePath, trace)
        {
            OriginFileStore = fileStoreLocations.NetworkLocation;
            DestinationFileStore = destination;
        }

        public string DestinationFileStore { get; }

        /// <summary>
        /// Reports either Extract or Copy, never both, because extraction reads the archive in
        /// place on the share.
        /// </summary>
        public FileOperationsRequired FileOperationsRequired
        {
            get
            {
                if (NeedsExtract)
                {
                    return FileOperationsRequired.Extract;
                }
                else
                {
                    return FileOperationsRequired.Copy;
                }
            }
        }

        public string OriginFileStore { get; }

        public override async Task<FilePackage> ReceiveInLocalDirectoryAsync(IProgress<DownloadProgress> _, IProgress<ExtractProgress> extractProgress, CancellationToken token)
        {
            var origin = OriginFileStore;
            var destination = DestinationFileStore;

            if (NeedsExtract)
            {
                return await ExtractResourceAsync(origin, destination, extractProgress, token);
            }

            // Copying ignores the token and reports no progress.
            return await CopyResourceAsync(origin, destination);
        }

        public override string ToString()
        {
            return $"Network FileStore Operation: {{ Resource={ResourcePath}, FileOperations={FileOperationsRequired} }}";
        }
    }
}
