/*
 * Fetches a resource from the locations' download root. It always downloads first. Then, for a zip
 * with extraction on, it unpacks the downloaded file inside the destination folder and deletes the
 * archive once extraction succeeds.
 */
using Torlafen.Common.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Torlafen.WEB
{
    public sealed class WebObject : FileStoreObject, IFileStoreObject
    {
        public WebObject(string relativeFilePath, Locations.IFileStoreLocations fileStoreLocations, ITrace trace, string destination) 
            : base(relativeFilePath, trace)
        {
            OriginFileStore = fileStoreLocations.DownloadLocation;
            DestinationFileStore = destination;
        }

        public string DestinationFileStore { get; }

        /// <summary>
        /// Download is always set, and Extract is added for zips, giving a flag value of 6.
        /// </summary>
        public FileOperationsRequired FileOperationsRequired
        {
            get
            {
                if (NeedsExtract)
                {
                    return FileOperationsRequired.Extract | FileOperationsRequired.Download;
                }
                else
                {
                    return FileOperationsRequired.Download;
                }
            }
        }

        public string OriginFileStore { get; }

        public override async Task<FilePackage> ReceiveInLocalDirectoryAsync(IProgress<DownloadProgress> downloadProgress, IProgress<ExtractProgress> extractProgress, CancellationToken token)
        {
            var origin = OriginFileStore;
            var destination = DestinationFileStore;

            // A failed download is returned as it is, and no extraction is attempted.
            var local = await DownloadResourceAsync(origin, destination, downloadProgress, token);
            if (!local.Result)
                return local;

            if (!FileOperationsRequired.HasFlag(FileOperationsRequired.Extract))
                return local;

            // Cancelling between the two steps throws instead of returning, in the same way both
            // steps report cancellation.
            if (token.IsCancellationRequested)
            {
                Trace.Warning($"Cancellation requested between download and extraction.");
                throw new OperationCanceledException();
            }

            // Origin and destination are the same folder: 'a/b.zip' was downloaded to
            // destination\a\b.zip and is unpacked to destination\a\b.
            var extractedPackage = await ExtractResourceAsync(destination, destination, extractProgress, token);

            // When extraction fails the archive is kept, and the returned package carries the
            // extraction error.
            if (extractedPackage.Result)
            {
                System.IO.File.Delete(local.DestinationPath);
            }

            return extractedPackage;
        }

        public override string ToString()
        {
            return $"Web FileStore Operation: {{ Resource={ResourcePath}, FileOperations={FileOperationsRequired} }}";
        }
    }
}
