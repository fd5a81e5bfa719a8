/*
 * Tests the installer pieces against an InstallerStore: a local file store folder, plus relative
 * folders in the working directory for the "C:\..." paths that the installer reads. Each test
 * makes its own store and disposes it, which runs the shell to remove those folders. Manifest
 * reading, exe and msi setup runs, driver preinstall and offline mirroring are each checked on a
 * passing run and then a failing one. Outcomes are read from the first or last entry of a Reports
 * collection. Environment changes are undone in a finally block.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Installer;
using Torlafen.Installer.Implementations;
using Torlafen.Installer.Manifest;
using Torlafen.Installer.Offline;
using Torlafen.WEB;
using Torlafen.WEB.Locations;
using Xunit;

namespace Torlafen.Tests.Installer
{
    public class InstallerTests
    {
        /// <summary>
        /// Matches the HardwareID in InstallerStore.Manifest, where the C# literal's "\\\\" is a
        /// JSON escape that parses back to one backslash.
        /// </summary>
        private const string HardwareId = @"USB\VID_0F25&PID_0021";
        private static readonly ITrace Trace = new NullTracer();

        [Fact]
        public async Task TheManifestIsReadFromInstallerManifestJsonInTheFileStore()
        {
            // The constructor clears leftover machine folders and links the driver store folder;
            // the using disposal removes them again when the test ends.
            using var store = new InstallerStore();
            store.WriteManifest(new Version(1, 4, 2, 0), new Version(3, 2, 1, 0));

            var manifest = await InstallerManifest.FromFileStoreAsync(store.NewFileStore());

            var lx500 = manifest.Printers.First();
            // Entries keep manifest order, and the code name the installer does not know is still
            // listed.
            Assert.Equal(new[] { "LX500", "NoSuchPrinter" }, manifest.Printers.Select(p => p.CodeName));
            Assert.Equal(HardwareId, lx500.HardwareID);
            Assert.Equal(new Version(1, 4, 2, 0), lx500.Driver.GetVersion(VersionPriority.Release));
            Assert.Equal("driver", lx500.Driver.VersionInfoCollection.Single().Notes);
            // The LX500 JSON has an "HC11" object but no "STM32" one, so that property stays null.
            Assert.Null(lx500.STM32);
            Assert.Equal(new Version(3, 2, 1, 0), manifest.Software.Entries.First().GetVersion(VersionPriority.Release));
            // Only PrintHub is asked for, so SomethingUnknown's "4.0" is left out.
            Assert.Equal(new[] { "4.8" }, manifest.GetDotNetDependencies(ImmutableArray.Create(SoftwareTitle.PrintHub)));

            using var empty = new TempFolder();
            using var nothing = new TempFolder();
            var emptyStore = new FileStore(new TorlafenFileStoreLocations { NetworkLocation = empty.Path }, Trace, FileStoreTransferMode.LocalNetwork) { CustomDestination = nothing.Path };
            // The empty folder has no InstallerManifest.json, and reading it from there must
            // throw.
            await Assert.ThrowsAsync<InvalidOperationException>(() => InstallerManifest.FromFileStoreAsync(emptyStore));
        }

        [Fact]
        public async Task ExeInstallerRunsTheSetupProgramAndVerifiesTheInstalledVersion()
        {
            using var store = new InstallerStore();
            var installation = InstallerStore.PrintHubInstallation();
            using var package = new TempFolder();
            // The generated setup.exe runs a shell script that copies VersionedFile to the
            // installation path and then exits with 0.
            File.WriteAllBytes(Path.Combine(package.Path, "setup.exe"), store.SetupProgram(installation.InstallationPath, 0));
            var installer = new ExeInstaller(SoftwareTitle.PrintHub, installation, "/quiet /norestart", Trace);

            var reports = new Reports<InstallSoftwareProgress>();
            // The placed copy carries VersionedFile's own version resource, so expecting
            // ProductVersion lets verification pass.
            Assert.True(await installer.InstallAsync(package.Path, InstallerStore.ProductVersion, reports));
            Assert.Equal(InstallSoftwareEvent.SoftwareVerified, reports.Last().InstallEvent);
            Assert.Equal(InstallerStore.ProductVersion, installation.GetInstalledVersion());

            var newer = new Version(InstallerStore.ProductVersion.Major + 1, 0, 0);
            Assert.False(await installer.InstallAsync(package.Path, newer, reports));
            Assert.Equal(InstallSoftwareEvent.VerificationError, reports.Last().InstallEvent);

            // This setup places nothing and exits with 3, which the installer does not recognise,
            // so the raw code shows up in the error message.
            File.WriteAllBytes(Path.Combine(package.Path, "setup.exe"), store.SetupProgram(null, 3));
            Assert.False(await installer.InstallAsync(package.Path, InstallerStore.ProductVersion, reports));
            Assert.Equal("Unknown Exit Code: 3", reports.Last().ErrorMessage);
        }

        [Fact]
        public async Task ThePTCreateInstallersPickTheStandardSetupInAFolderWhosePathHasPro()
        {
            using var store = new InstallerStore();
            var installation = InstallerStore.PrintHubInstallation();
            using var package = new TempFolder();
            // The folder name contains "Pro". setupPro.exe exits with 3 and places nothing, so a
            // true result from both installers shows that each of them ran setup.exe.
            var folder = Directory.CreateDirectory(Path.Combine(package.Path, "Programs")).FullName;
            File.WriteAllBytes(Path.Combine(folder, "setup.exe"), store.SetupProgram(installation.InstallationPath, 0));
            File.WriteAllBytes(Path.Combine(folder, "setupPro.exe"), store.SetupProgram(null, 3));

            Assert.True(await new PTCreateInstaller(PTCreateVersion.GUI, installation, "/quiet /norestart", Trace).InstallAsync(folder, InstallerStore.ProductVersion, new Reports<InstallSoftwareProgress>()));
            Assert.True(await new ExeInstaller(SoftwareTitle.PTCreate, installation, "/quiet /norestart", Trace).InstallAsync(folder, InstallerStore.ProductVersion, new Reports<InstallSoftwareProgress>()));
        }

        [Fact]
        public async Task MsiInstallerHandsTheMsiToMsiexecAndVerifiesTheInstalledVersion()
        {
            using var store = new InstallerStore();
            var installation = InstallerStore.PrintHubInstallation();
            using var package = new TempFolder();
            // The file's content is never read, because the msiexec found on PATH is the script
            // below; only the path reaches its arguments.
            var msi = package.File("PrintHub.msi", "msi");
            using var bin = new TempFolder();
            var log = Path.Combine(bin.Path, "msiexec.log");
            // The script records its arguments, places the installed file, and exits with
            // MSI_EXIT, or with 0 while that variable is unset.
            var msiexec = bin.File("msiexec.exe", $"#!/bin/sh\necho \"$@\" > '{log}'\n" + InstallerStore.Place(installation.InstallationPath) + "exit ${MSI_EXIT:-0}\n");
            // Without the execute bit the script could not be started as msiexec.exe.
            InstallerStore.Sh($"chmod +x '{msiexec}'");
            var path = Environment.GetEnvironmentVariable("PATH");
            // Putting bin first makes this script the msiexec that the installer finds.
            Environment.SetEnvironmentVariable("PATH", bin.Path + Path.PathSeparator + path);
            try
            {
                var installer = new MsiInstaller(installation, SoftwareTitle.PrintHub, Trace);
                var reports = new Reports<InstallSoftwareProgress>();

                Assert.True(await installer.InstallAsync(package.Path, InstallerStore.ProductVersion, reports));
                // The installer passes /i with the msi path, followed by /quiet /norestart.
                Assert.Equal($"/i {msi} /quiet /norestart", File.ReadAllText(log).Trim());
                Assert.Equal(InstallSoftwareEvent.SoftwareVerified, reports.Last().InstallEvent);

                // A non-zero exit from msiexec must be reported as ProcessFailed.
                Environment.SetEnvironmentVariable("MSI_EXIT", "67");
                Assert.False(await installer.InstallAsync(package.Path, InstallerStore.ProductVersion, reports));
                Assert.Equal(InstallSoftwareEvent.ProcessFailed, reports.Last().InstallEvent);
            }
            finally
            {
                // Restored so that later tests see the original PATH and no MSI_EXIT.
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("MSI_EXIT", null);
            }
        }

        [Fact]
        public async Task DriverInstallerPreInstallsTheInfAndVerifiesTheDriverStore()
        {
            using var store = new InstallerStore();
            // With only a readme and no .inf, the first install has nothing to preload.
            using var package = new TempFolder();
            package.File("readme.txt", "driver");
            var installer = new DriverInstaller(HardwareId, PrinterModel.LX500.GetRegistration(), Trace);
            var reports = new Reports<InstallDriverProgress>();
            var version = new Version(1, 4, 2, 0);

            Assert.False(await installer.InstallAsync(package.Path, version, reports));
            Assert.Equal(DriverInstallationMethod.Preload, reports.First().InstallationMethod);
            Assert.Equal(InstallDriverEvent.FailedToInstall, reports.Last().InstallEvent);

            // The .inf's DriverVer line carries the version, and the file names PT_500_d.dll.
            File.WriteAllBytes(Path.Combine(package.Path, "pt_Label500.inf"), InstallerStore.Inf(version));
            // Cleared so that the next assert sees only the events of this run.
            reports.Clear();
            Assert.True(await installer.InstallAsync(package.Path, version, reports));
            // A successful run reports exactly these three events, in this order.
            Assert.Equal(new[] { InstallDriverEvent.Installing, InstallDriverEvent.InstalledSuccessfully, InstallDriverEvent.Verified }, reports.Select(r => r.InstallEvent).ToArray());
            Assert.Equal(version, reports.Last().DriverVersion);

            Assert.False(await installer.InstallAsync(package.Path, new Version(1, 5), reports));
            Assert.Equal(InstallDriverEvent.FailedToVerify, reports.Last().InstallEvent);
        }

        [Fact]
        public async Task OfflineDownloaderMirrorsTheChosenPackagesOfTheFileStoreUnextracted()
        {
            using var store = new InstallerStore();
            store.WriteManifest(new Version(1, 4, 2, 0), new Version(3, 2, 1, 0));
            // One-byte entries are enough, because the zips are mirrored without being opened.
            store.Package("Drivers/LX500/1.4.2.0.zip", ("pt_Label500.inf", new byte[1]));
            store.Package("Software/PrintHub/3.2.1.0.zip", ("setup.exe", new byte[1]));
            store.Package("DotNet/4.8.zip", ("ndp48.exe", new byte[1]));
            using var offline = new TempFolder();
            // Builds a downloader for LX500 only, at release versions, for the given software
            // titles, reading the same store folder.
            OfflineDownloader Downloader(string destination, params SoftwareTitle[] titles) =>
                new OfflineDownloader(destination, ImmutableArray.Create(PrinterModel.LX500), VersionPriority.Release, ImmutableArray.Create(titles),
                    new TorlafenFileStoreLocations { NetworkLocation = store.Store.Path }, FileStoreTransferMode.LocalNetwork);

            Assert.True(await Downloader(offline.Path, SoftwareTitle.PrintHub).DownloadFilestoreAsync());

            // Paths are made relative with '/' so that the comparison holds on any platform.
            var files = Directory.GetFiles(offline.Path, "*", SearchOption.AllDirectories).Select(f => f.Substring(offline.Path.Length + 1).Replace('\\', '/'));
            // The mirror holds the manifest and the zips as they are. DotNet/4.8.zip is included
            // because PrintHub lists .NET 4.8, and the unknown entries add nothing. The sort is
            // ordinal.
            Assert.Equal(new[] { "DotNet/4.8.zip", "Drivers/LX500/1.4.2.0.zip", "InstallerManifest.json", "Software/PrintHub/3.2.1.0.zip" }, files.OrderBy(f => f, StringComparer.Ordinal));

            File.Delete(Path.Combine(store.Store.Path, "Drivers/LX500/1.4.2.0.zip"));
            using var second = new TempFolder();
            // No software is chosen, but the LX500 driver zip that the manifest names is gone, so
            // the download fails.
            Assert.False(await Downloader(second.Path).DownloadFilestoreAsync());

            // A printer without a driver package has nothing to mirror.
            store.Store.File("InstallerManifest.json", "{\"Printers\":{\"PrinterEntries\":[{\"CodeName\":\"LX500\"}]},\"Software\":{\"Entries\":[]}}");
            using var third = new TempFolder();
            Assert.True(await Downloader(third.Path).DownloadFilestoreAsync());
        }
    }
}
