/*
 * Downloads an installer manifest from a file store into a local folder, then fetches the files
 * for the caller's selected items. These are the .NET dependencies of the chosen software titles,
 * the driver packages of the chosen printer models and the chosen software packages. The
 * constructor configures one FileStore that writes into the download location, and
 * DownloadFilestoreAsync makes every request through it. Manifest entries outside the selection
 * are skipped. The first failed download or exception ends the run with false.
 */
using Torlafen.Common.Logging;
using Torlafen.Installer.Manifest;
using Torlafen.Print;
using Torlafen.WEB;
using Torlafen.WEB.Locations;
using System;
using System.Collections.Immutable;
using System.IO;
using System.Threading.Tasks;

namespace Torlafen.Installer.Offline
{
    public class OfflineDownloader
    {
        public OfflineDownloader(
            string downloadLocation,
            ImmutableArray<PrinterModel> printerModels,
            VersionPriority priority,
            ImmutableArray<SoftwareTitle> softwareTitles,
            IFileStoreLocations sourceFileStore,
            FileStoreTransferMode sourceTransferMode)
        {
            PrinterModels = printerModels;
            Priority = priority;
            SoftwareTitles = softwareTitles;
            // All received files are redirected to the download location, and downloaded zip files
            // are left packed instead of being extracted.
            SourceFileStore = new FileStore(sourceFileStore, Trace, sourceTransferMode)
            {
                CustomDestination = downloadLocation,
                ExtractZipFiles = false
            };
        }

        public ImmutableArray<PrinterModel> PrinterModels { get; }

        public VersionPriority Priority { get; }

        public ImmutableArray<SoftwareTitle> SoftwareTitles { get; }

        public FileStore SourceFileStore { get; }

        /// <summary>
        /// Static, so the constructor can pass it to the FileStore before any instance state
        /// exists.
        /// </summary>
        private static ITrace Trace => TracerST.Instance;

        /// <summary>
        /// Works in a fixed order: the manifest first, since every later step reads it, then .NET
        /// dependencies, then drivers, then software. Each failure returns false at once, and files
        /// already received are not removed here.
        /// </summary>
        public async Task<bool> DownloadFilestoreAsync()
        {
            Trace.Info($"Downloading selected InstallerManifest filestore to destination. [Destination: {SourceFileStore.CustomDestination}]");
            InstallerManifest manifest;

            try
            {
                // The received object reports success through Result and converts to the local
                // file path through the string cast below.
                var zipPath = await Manifest.ManifestFileStoreExtensions.GetManifestFileObject(SourceFileStore)
                    .ReceiveInLocalDirectoryAsync();

                if (!zipPath.Result)
                {
                    Trace.Error("Failed to download installer manifest for offline filestore creaiton");
                    return false;
                }

                // The stream is opened only to parse the manifest and is closed before any further
                // download.
                using (var manifestFile = new FileStream((string)zipPath, FileMode.Open))
                {
                    manifest = InstallerManifest.FromStream(manifestFile);
                }
            }
            catch (Exception ex)
            {
                Trace.Error(ExceptionMessage.Handled(ex, $"Failed to download installer manifest for offline filestore creation"));
                return false;
            }

            // The dependency list is derived from the selected software titles, not from the
            // printer selection.
            var dotNet = manifest.GetDotNetDependencies(SoftwareTitles);
            foreach (var specification in dotNet)
            {
                try
                {
                    var updateObject = Manifest.ManifestFileStoreExtensions.GetDotNetUpdateObject(SourceFileStore, specification);

                    Trace.Info($"Downloading .NET resource. [VersionString: {specification}]");
                    var result = await updateObject.ReceiveInLocalDirectoryAsync();
                    if (!result.Result)
                    {
                        Trace.Error($"Failed to download .NET resource. [VersionString: {specification}]");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Trace.Error(ExceptionMessage.Handled(ex, $"Failed to download .NET Resource for offline filestore creation. [VersionString: {specification}]"));
                    return false;
                }
            }

            // An entry is skipped when its code name does not parse, its model is not selected, or
            // it has no driver. For example, a selected model whose entry has a null Driver causes
            // neither a download nor a failure.
            foreach (var entry in manifest.Printers.PrinterEntries)
            {
                try
                {
                    var rawModel = PrinterModelRecord.TryParse(entry.CodeName);
                    if (rawModel == null || !PrinterModels.Contains((PrinterModel)rawModel) || entry.Driver == null)
                    {
                        continue;
                    }

                    var model = (PrinterModel)rawModel;
                    // The driver version is picked from the entry according to Priority.
                    var updateObject = Manifest.ManifestFileStoreExtensions.GetDriverUpdateObject(SourceFileStore, model, entry.Driver.GetVersion(Priority));

                    Trace.Info($"Downloading driver resource. [Model: {rawModel}]");
                    var result = await updateObject.ReceiveInLocalDirectoryAsync();
                    if (!result.Result)
                    {
                        Trace.Error($"Failed to download printer entry for offline filestore creation. [Entry: {entry.CodeName}]");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Trace.Error(ExceptionMessage.Handled(ex, $"Failed to download printer entry for offline filestore creation. [Entry: {entry.CodeName}]"));
                    return false;
                }
            }

            // Software entries are matched by parsing the entry name into a title and checking it
            // against SoftwareTitles.
            foreach (var entry in manifest.Software.Entries)
            {
                try
                {
                    var title = SoftwareTitleRecord.TryParse(entry.Name);
                    if (title == null || !SoftwareTitles.Contains((SoftwareTitle)title))
                    {
                        continue;
                    }

                    var updateObject = Manifest.ManifestFileStoreExtensions.GetSoftwareUpdateObject(SourceFileStore, (SoftwareTitle)title, entry.GetVersion(Priority));

                    Trace.Info($"Downloading software resource. [Title: {title}]");
                    var result = await updateObject.ReceiveInLocalDirectoryAsync();
                    if (!result.Result)
                    {
                        Trace.Error($"Failed to download software entry. [Entry: {entry.Name}]");
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Trace.Error(ExceptionMessage.Handled(ex, $"Failed to download software entry for offline filestore creation. [Entry: {entry.Name}]"));
                    return false;
                }
            }

            // Also reached when nothing in the manifest matched the selection, so true means no
            // attempted download failed.
            return true;
        }
    }
}
