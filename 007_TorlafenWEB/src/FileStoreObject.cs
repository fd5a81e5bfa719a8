/*
 * Does the transfer work shared by network and web resources: it copies a file from a folder,
 * downloads it over HTTP with polled cancellation, and unpacks a zip into a folder named after it.
 * Each operation joins the origin root and the destination root with the same relative
 * ResourcePath, logs through Trace, and returns a FilePackage for ordinary failures instead of
 * throwing. Cancellation is the exception to this and surfaces as OperationCanceledException.
 * Subclasses decide which of these steps run and in what order.
 */
using Ionic.Zip;
using Torlafen.Common.Logging;
using Torlafen.FileSystem;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Torlafen.WEB
{
    public abstract class FileStoreObject
    {
        public bool ExtractZipFiles { get; set; } = true;

        protected FileStoreObject(string relativeFilePath, ITrace trace)
        {
            ResourcePath = relativeFilePath;
            Trace = trace;
        }

        public string ResourcePath { get; }

        public ITrace Trace { get; }

        /// <summary>
        /// The comparison is case-sensitive, so 'setup.zip' is extracted but 'setup.ZIP' is not.
        /// </summary>
        public bool NeedsExtract => ExtractZipFiles && Path.GetExtension(ResourcePath) == ".zip";
        public abstract Task<FilePackage> ReceiveInLocalDirectoryAsync(IProgress<DownloadProgress> downloadProgress, IProgress<ExtractProgress> extractProgress, CancellationToken token);

        /// <summary>
        /// Runs the full transfer with no progress reporting and no cancellation.
        /// </summary>
        public Task<FilePackage> ReceiveInLocalDirectoryAsync()
        {
            return ReceiveInLocalDirectoryAsync(null, null, CancellationToken.None);
        }

        /// <summary>
        /// Copies origin\ResourcePath to the same relative path under destination, creating its
        /// folder first and overwriting any existing file. Any exception becomes an Unknown failure
        /// instead of propagating.
        /// </summary>
        protected async Task<FilePackage> CopyResourceAsync(string origin, string destination)
        {
            string originPath = Path.Combine(origin, ResourcePath);
            string destinationPath = Path.Combine(destination, ResourcePath);

            try
            {
                MyDirectory.EnsureDirectoryExists(Path.GetDirectoryName(destinationPath));

                // File.Copy is synchronous, so it runs on the thread pool to keep the caller's
                // thread free.
                await Task.Run(() =>
                {
                    File.Copy(originPath, destinationPath, true);
                });
                return FilePackage.Success(originPath, destinationPath);
            }
            catch (Exception e)
            {
                Trace.Error(ExceptionMessage.Handled(e, "Exception occurred while copying file to temp"));
                return FilePackage.Failure(originPath, FileOperationError.Unknown);
            }
        }

        /// <summary>
        /// Downloads origin joined with ResourcePath to the same relative path under destination.
        /// Progress, cancellation and failure are each reported to the listener as well as
        /// returned.
        /// </summary>
        protected async Task<FilePackage> DownloadResourceAsync(string origin, string destination, IProgress<DownloadProgress> progress,
            CancellationToken token)
        {
            // This setting is process-wide, so it also applies to later connections made anywhere
            // in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;
            // Started is reported before any other work, so a listener sees it even when the
            // download later fails.
            progress?.Report(new DownloadProgress(DownloadProgress.EventType.Started));

            string originPath = Path.Combine(origin, ResourcePath);
            string destinationPath = Path.Combine(destination, ResourcePath);

            try
            {
                MyDirectory.EnsureDirectoryExists(Path.GetDirectoryName(destinationPath));
                using var client = new WebClient
                {
                    Proxy = WebRequest.GetSystemWebProxy()
                };
                Trace.Info($"Downloading {originPath} to {destinationPath}");

                // Info logging is throttled: the first update, and any update more than 10,000,000
                // bytes past the last count logged at Info, go to Info, and the rest go to
                // Verbose. If the last Info log was at 5,000,000 bytes, the next one comes only
                // once received bytes pass 15,000,000.
                client.DownloadProgressChanged += (s, e) =>
                {
                    var message = $"Download progress updated: {e.BytesReceived} / {e.TotalBytesToReceive}";
                    if (PreviousBytesLogged == 0 || e.BytesReceived - 10000000 > PreviousBytesLogged)
                    {
                        PreviousBytesLogged = e.BytesReceived;
                        Trace.Info(message);
                    }
                    else
                    {
                        Trace.Verbose(message);
                    }   
                    progress?.Report(DownloadProgress.CreateUpdate(e.TotalBytesToReceive, e.BytesReceived, e.ProgressPercentage));
                };
                
                // The completion event sets this, and the loop below polls it because
                // DownloadFileAsync returns before the transfer ends.
                AsyncCompletedEventArgs completedArgs = null;
                client.DownloadFileCompleted += (s, e) =>
                {
                    completedArgs = e;
                };

                client.DownloadFileAsync(new Uri(originPath, UriKind.Absolute), destinationPath);

                var cancelling = false;
                // Checks every 10 ms. On the first cancellation request it calls CancelAsync once,
                // then keeps waiting until the client reports completion before touching the
                // partial file.
                while (completedArgs == null)
                {
                    if (token.IsCancellationRequested)
                    {
                        if (!cancelling)
                        {
                            Trace.Info("Cancelling web client download");
                            client.CancelAsync();
                            cancelling = true;
                        }
                    }
                    await Task.Delay(10);
                }

                // A cancelled download deletes the partial file and then throws
                // OperationCanceledException if the token is cancelled; a Cancelled failure is
                // returned only when the token is not cancelled.
                if (completedArgs.Cancelled)
                {
                    Trace.Warning("Successfully cancelled web download, throwing OperationCanceledException.");
                    progress?.Report(DownloadProgress.CreateCancelEvent());
                    if (File.Exists(destinationPath))
                    {
                        await Task.Run(() =>
                        {
                            File.Delete(destinationPath);
                        });
                    }

                    token.ThrowIfCancellationRequested();
                    return FilePackage.Failure(originPath, FileOperationError.Cancelled);
                }

                if (completedArgs.Error != null)
                {
                    Trace.Error(ExceptionMessage.Handled(completedArgs.Error, "Encountered exception while downloading..."));
                    // Only an exact match on one name-resolution message counts as
                    // MissingConnection; any other error text maps to Unknown.
                    FileOperationError error = completedArgs.Error.Message switch
                    {
                        "The remote name could not be resolved: 'www.vendor.example'" => 
                            FileOperationError.MissingConnection,
                        _ => FileOperationError.Unknown
                    };

                    progress?.Report(DownloadProgress.CreateErrorEvent(error, completedArgs.Error.Message));
                    return FilePackage.Failure(originPath, error);
                }

                Trace.Info("Download completed successfully.");
                progress?.Report(DownloadProgress.CreateSuccessEvent());

                return FilePackage.Success(originPath, destinationPath);
            }
            catch (WebException e)
            {
                // Only WebException is caught here, so other exception types raised while the
                // download is set up propagate to the caller.
                Trace.Warning(ExceptionMessage.Handled(e, "Could not download file"));
                progress?.Report(DownloadProgress.CreateErrorEvent(FileOperationError.Unknown, e.Message));
                return FilePackage.Failure(originPath,
                    FileOperationError.Unknown);
            }
        }

        /// <summary>
        /// Kept per object rather than per call, so the throttling in a later download on this
        /// object starts from the last count an earlier download logged.
        /// </summary>
        private long PreviousBytesLogged { get; set; }

        /// <summary>
        /// Extracts the zip at origin\ResourcePath into destination plus the ResourcePath without
        /// its extension, so 'pkg/setup.zip' lands in destination\pkg\setup.
        /// </summary>
        protected async Task<FilePackage> ExtractResourceAsync(string origin, string destination, IProgress<ExtractProgress> progress, 
            CancellationToken token)
        {
            var originPath = Path.Combine(origin, ResourcePath);
            var destinationPath = Path.Combine(destination, GetFileNameWithoutExtension(ResourcePath));

            try
            {
                // Start goes out before the archive is opened, and Extracting follows with the
                // total uncompressed size once the entries are known.
                progress?.Report(new ExtractProgress(ExtractProgressEvents.Start));
                using (var zip = ZipFile.Read(originPath))
                {
                    var totalBytes = zip.Entries.Sum(e => e.UncompressedSize);
                    progress?.Report(ExtractProgress.StartExtracting(totalBytes));
                    // Called on the target folder before any entry is written.
                    MyDirectory.CleanupDirectory(destinationPath);

                    var cancelling = false;
                    // Forwards only entry-bytes-written events to the listener. On the first
                    // cancellation request it sees, it sets e.Cancel so the zip library stops, and
                    // the cancelling flag keeps this from being logged again.
                    void ProgressHandoff(object s, ExtractProgressEventArgs e)
                    {
                        if (e.CurrentEntry != null && e.EventType == ZipProgressEventType.Extracting_EntryBytesWritten)
                        {
                            Trace.Verbose(
                                $"Extract progress. [TotalBytes={e.TotalBytesToTransfer}] [BytesTransferred={e.BytesTransferred}] [CurrentEntry={e.CurrentEntry.FileName}]");
                            ExtractProgress progressEvent =
                                ExtractProgress.EntryProgress(e.TotalBytesToTransfer, e.BytesTransferred, e.CurrentEntry.FileName);
                            progress?.Report(progressEvent);
                        }

                        if (token.IsCancellationRequested && !cancelling)
                        {
                            Trace.Info("Cancelling extract operation.");
                            e.Cancel = true;
                            cancelling = true;
                        }
                    }

                    zip.ExtractProgress += ProgressHandoff;

                    Trace.Info($"Starting to extract {originPath} to location {destinationPath}");

                    // ExtractAll is synchronous, so it runs on the thread pool.
                    await Task.Run(() => zip.ExtractAll(destinationPath));

                    zip.ExtractProgress -= ProgressHandoff;

                    // Cancellation is judged from the token, not from the zip result. It is turned
                    // into an exception that the catch below rethrows instead of reporting it as a
                    // failure.
                    if (token.IsCancellationRequested)
                    {
                        Trace.Warning($"Extract has returned after being cancelled. Cleaning up temporary files.");
                        progress?.Report(ExtractProgress.Cancel());
                        throw new OperationCanceledException();
                    }

                    Trace.Info($"Extraction success. [EndLocation: {destinationPath}]");
                    progress?.Report(ExtractProgress.Success());
                    return FilePackage.Success(originPath, destinationPath);
                }
            }
            catch (OperationCanceledException)
            {
                // Throw here, so our UI can respond appropriately.
                throw;
            }
            catch (Exception e)
            {
                // Any other error, including an archive that can't be read, is reported to the
                // listener and returned as an Unknown failure.
                Trace.Error(ExceptionMessage.Handled(e, "Exception occurred while extracting folder to Temp."));
                progress?.Report(ExtractProgress.Failure(e.Message));
                return FilePackage.Failure(originPath, FileOperationError.Unknown);    
            }
        }

        /// <summary>
        /// Keeps the directory part, so 'pkg/setup.zip' gives 'pkg\setup' and 'setup.zip' gives
        /// 'setup'.
        /// </summary>
        private static string GetFileNameWithoutExtension(string zipFilename)
        {
            var baseFolder = Path.GetDirectoryName(zipFilename);
            var baseFilename = Path.GetFileName(zipFilename);
            return Path.Combine(baseFolder, Path.GetFileNameWithoutExtension(baseFilename));
        }
    }
}
