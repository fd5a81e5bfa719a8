/*
 * Checks FileStore in its two transfer modes: over the web from a local FileStoreServer serving a
 * temp folder, and from a network folder. Both write into CustomDestination under the object's
 * relative path. A .zip object comes back as the folder it unpacks to rather than as the archive.
 */
using System.IO;
using System.Threading.Tasks;
using Ionic.Zip;
using Torlafen.Common.Logging;
using Torlafen.Stubs;
using Torlafen.WEB;
using Torlafen.WEB.Locations;
using Xunit;

namespace Torlafen.Tests.Web
{
    public class FileStoreTests
    {
        /// <summary>
        /// Builds a one-entry archive in memory with DotNetZip, so the network test needs no
        /// prepared zip on disk.
        /// </summary>
        private static byte[] ZipOf(string entry, string content)
        {
            using var zip = new ZipFile();
            zip.AddEntry(entry, content);
            using var stream = new MemoryStream();
            zip.Save(stream);
            return stream.ToArray();
        }

        [Fact]
        public async Task WebObjectDownloadsIntoTheSameRelativeLayoutExtractsAZipAndReportsAFailedDownload()
        {
            using var destination = new TempFolder();
            using var site = new TempFolder();
            site.File(Path.Combine("Drivers", "LX500", "setup.exe"), "program");
            using var server = new FileStoreServer(0, site.Path);
            var store = new FileStore(new TorlafenFileStoreLocations { DownloadLocation = server.Root }, new NullTracer(), FileStoreTransferMode.Web)
            {
                CustomDestination = destination.Path
            };

            // The site holds only the Drivers/LX500 folder, yet the .zip name still yields that
            // folder's files. They are extracted where the archive would be, and the archive is
            // removed.
            var package = await store.CreateFileStoreObject("Drivers/LX500.zip").ReceiveInLocalDirectoryAsync();

            Assert.True(package.Result);
            // The result converts to its local path as a string, which the Path.Combine calls
            // below also use.
            Assert.Equal(Path.Combine(destination.Path, "Drivers", "LX500"), (string)package);
            Assert.Equal("program", File.ReadAllText(Path.Combine(package, "setup.exe")));
            Assert.False(File.Exists(Path.Combine(destination.Path, "Drivers", "LX500.zip")));

            // There is nothing at this path on the site, so the result reports failure with the
            // Unknown error rather than throwing.
            var missing = await store.CreateFileStoreObject("InstallerManifest.json").ReceiveInLocalDirectoryAsync();
            Assert.False(missing.Result);
            Assert.Equal(FileOperationError.Unknown, missing.Error);
        }

        [Fact]
        public async Task NetworkObjectCopiesAFileAndExtractsAZipFromItsFolder()
        {
            using var share = new TempFolder();
            using var destination = new TempFolder();
            share.File("InstallerManifest.json", "{}");
            File.WriteAllBytes(Path.Combine(share.Path, "Software.zip"), ZipOf("app/readme.txt", "hello"));
            var store = new FileStore(new TorlafenFileStoreLocations { NetworkLocation = share.Path }, new NullTracer(), FileStoreTransferMode.LocalNetwork)
            {
                CustomDestination = destination.Path
            };

            var manifest = await store.CreateFileStoreObject("InstallerManifest.json").ReceiveInLocalDirectoryAsync();
            var software = await store.CreateFileStoreObject("Software.zip").ReceiveInLocalDirectoryAsync();

            Assert.Equal("{}", File.ReadAllText(manifest));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(software, "app", "readme.txt")));
        }
    }
}
