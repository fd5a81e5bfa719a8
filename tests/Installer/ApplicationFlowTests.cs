using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.LifeCycle;
using Torlafen.Common.Logging;
using Torlafen.Installer;
using Torlafen.Installer.Application;
using Torlafen.Installer.Application.ViewModel;
using Torlafen.Installer.Manifest;
using Torlafen.Installer.Offline;
using Torlafen.Stubs.ZohoCreator;
using Torlafen.Stubs;
using Torlafen.WEB;
using Xunit;

namespace Torlafen.Tests.Installer
{
    public class ApplicationFlowTests
    {
        /// <summary>
        /// Makes any shutdown the flow asks for do nothing, so the flow cannot end the test
        /// process.
        /// </summary>
        private sealed class NoShutdown : IShutdownApplication
        {
            public void Shutdown() { }
        }

        /// <summary>
        /// Records each shown message as "title: message", so tests can count how many the flow
        /// showed.
        /// </summary>
        private sealed class Messages : List<string>, IWindowService
        {
            public void ShowMessage(string title, string message) => Add(title + ": " + message);
        }

        /// <summary>A local store with the manifest (unless left out) and the LX500 driver package.</summary>
        private static InstallerStore NewStore(bool withManifest = true)
        {
            var store = new InstallerStore();
            if (withManifest)
            {
                // The manifest announces the driver at FileVersion and the software at
                // ProductVersion, matching the package written below.
                store.WriteManifest(InstallerStore.FileVersion, InstallerStore.ProductVersion);
            }

            store.Package($"Drivers/LX500/{InstallerStore.FileVersion}.zip", ("pt_Label500.inf", InstallerStore.Inf(InstallerStore.FileVersion)));
            return store;
        }

        /// <summary>
        /// The true passed after the factory takes the place that ShowRegistrationPage fills in the
        /// theory below, so these flows include the Register page.
        /// </summary>
        private static ApplicationFlowViewModel NewFlow(InstallerStore store, Messages messages = null, Vendor oem = Vendor.General) =>
            new ApplicationFlowViewModel(new ViewModelFactory(new NullTracer()), true, new ManifestFileParser(), new NoShutdown(), new[] { PrinterModel.LX500 },
                VersionPriority.Release, oem, messages ?? new Messages(), new NullTracer(), store.NewFileStore());

        /// <summary>Waits for the manifest, picks LX500 and goes on to Choose.</summary>
        private static async Task ToChoose(ApplicationFlowViewModel flow)
        {
            // The manifest loads asynchronously after construction, so the printer can only be
            // picked once it is there.
            Assert.True(await Poll.Until(() => flow.Manifest != null));
            ((SelectPrinterViewModel)flow.SelectPrinter).SelectedPrinter = PrinterModel.LX500;
            // For the general vendor, two steps go Select to Setup to Choose.
            flow.NextPage(false);
            flow.NextPage(false);
            Assert.Equal(InstallerPage.Choose, flow.CurrentPageEnum);
        }

        private static async Task Next(ApplicationFlowViewModel flow, InstallerPage expected)
        {
            // InstallComponents is null before the install pages, so the ?. lets the wait end at
            // once on other pages.
            flow.NextPage(false);
            Assert.Equal(expected, flow.CurrentPageEnum);
            Assert.True(await Poll.Until(() => flow.InstallComponents?.IsInstalling != true));
        }

        [Theory]
        [InlineData(PrinterModel.LX500, false)]
        [InlineData(PrinterModel.IP60, true)]
        public async Task ThePrinterModelGoesThroughTheInstallPagesToFinishWithTheFileStoreTheSettingsPointAtOnTheWebOrMirrored(PrinterModel model, bool mirrored)
        {
            using var machine = new InstallerStore();
            using var server = new FileStoreServer();
            var web = InstallerSettings.Load(new[] { "mode=Web", "location=" + server.Root });
            // Only the mirrored case runs the download, which must succeed; it copies the web
            // store into the machine's folder for the LocalNetwork settings below, while the
            // non-mirrored case short-circuits past it.
            Assert.True(!mirrored || await new OfflineDownloader(machine.Store.Path, ImmutableArray.Create(model), VersionPriority.Release,
                ImmutableArray.Create(SoftwareTitle.PrintHub, SoftwareTitle.VendorUpdater), web.GetFileStoreLocations(), web.Mode).DownloadFilestoreAsync());
            var settings = InstallerSettings.Load(new[] { $"models={model}", "registration=true", mirrored ? "mode=LocalNetwork" : "mode=Web", "location=" + (mirrored ? machine.Store.Path : server.Root) });
            var fileStore = new FileStore(settings.GetFileStoreLocations(), new NullTracer(), settings.Mode) { CustomDestination = machine.Destination.Path };
            var flow = new ApplicationFlowViewModel(new ViewModelFactory(new NullTracer()), settings.ShowRegistrationPage, new ManifestFileParser(), new NoShutdown(),
                settings.Models, VersionPriority.Release, settings.Vendor, new Messages(), new NullTracer(), fileStore);
            Assert.Equal(InstallerPage.Select, flow.CurrentPageEnum);
            // Until the manifest has loaded, no next page is offered.
            Assert.Null(flow.PeekNextPage);
            Assert.True(await Poll.Until(() => flow.Manifest != null));

            ((SelectPrinterViewModel)flow.SelectPrinter).SelectedPrinter = model;
            await Next(flow, InstallerPage.Setup);
            await Next(flow, InstallerPage.Choose);
            // From Choose the flow still offers Setup as the previous page.
            Assert.Equal(InstallerPage.Setup, flow.PeekPreviousPage);
            await Next(flow, InstallerPage.InstallDriver);
            // Once on InstallDriver, no previous page is offered.
            Assert.Null(flow.PeekPreviousPage);
            await Next(flow, InstallerPage.UsbPrinterInstallation);
            await Next(flow, InstallerPage.InstallSoftware);
            await Next(flow, InstallerPage.Register);
            await Next(flow, InstallerPage.Finish);
            Assert.Null(flow.PeekNextPage);
            // Each model gets its own driver component plus PrintHub and VendorUpdater.
            Assert.Equal(new[] { $"{model} Driver", "PrintHub", "VendorUpdater" }, flow.InstallComponents.Components.Select(c => c.Name));

            // The plug-in stand-in staged the driver package; the PrintHub package's setup program ran and installed the version the manifest announces.
            Assert.Equal(new[] { "Verified", "SoftwareVerified", "SoftwareVerified" }, flow.InstallComponents.Components.Select(c => c.Status));
            var driver = flow.SelectedPrinterInstallation.DriverComponent;
            Assert.Equal(driver.Version, driver.GetInstalledVersion());
            // The PrintHub setup program ran quietly without a restart and logged into the
            // destination folder under version 3.2.1.0.
            Assert.Contains("setup /quiet /norestart", File.ReadAllText(Path.Combine(machine.Destination.Path, "Software", "PrintHub", "3.2.1.0", "setup.log")));
            Assert.Equal(new Version(3, 2, 1, 0), InstallerStore.PrintHubInstallation().GetInstalledVersion());
            // Finish lists a single installed program, the PrintHub launcher.
            Assert.Equal(SoftwareTitle.PrintHub, ((SoftwareLauncher)flow.Finish.InstalledSoftware.Single().Value).Title);
        }

        [Fact]
        public async Task AMissingManifestShowsMissingConnectionUntilARetryReceivesIt()
        {
            using var store = NewStore(withManifest: false);
            var flow = NewFlow(store);
            Assert.True(await Poll.Until(() => flow.ManifestError != FileOperationError.None));
            ((SelectPrinterViewModel)flow.SelectPrinter).SelectedPrinter = PrinterModel.LX500;
            flow.NextPage(false);
            // With no manifest, the step after Select is MissingConnection instead of Setup.
            Assert.Equal(InstallerPage.MissingConnection, flow.PeekNextPage);

            flow.NextPage(false);
            // A retry while the manifest is still missing leaves an error and keeps
            // MissingConnection as the next page.
            await ((MissingConnectionViewModel)flow.CurrentPage).RetryAsync();
            Assert.NotEqual(FileOperationError.None, ((MissingConnectionViewModel)flow.CurrentPage).Error);
            Assert.Equal(InstallerPage.MissingConnection, flow.PeekNextPage);
            flow.NextPage(false);

            store.WriteManifest(InstallerStore.FileVersion, InstallerStore.ProductVersion);
            // Once the manifest exists, a retry loads it and the flow offers Choose next.
            await ((MissingConnectionViewModel)flow.CurrentPage).RetryAsync();
            Assert.NotNull(flow.Manifest);
            Assert.Equal(InstallerPage.Choose, flow.PeekNextPage);
            flow.NextPage(false);
            Assert.Equal(InstallerPage.Choose, flow.CurrentPageEnum);
        }

        [Fact]
        public async Task APrivateLabelFlowSkipsSetupGoingForwardAndBack()
        {
            using var store = NewStore();
            var flow = NewFlow(store, oem: Vendor.PrivateLabel);
            Assert.True(await Poll.Until(() => flow.Manifest != null));
            ((SelectPrinterViewModel)flow.SelectPrinter).SelectedPrinter = PrinterModel.LX500;
            // For the private label a single step goes from Select to Choose, and stepping back
            // returns to Select, so Setup is skipped both ways.
            flow.NextPage(false);
            Assert.Equal(InstallerPage.Choose, flow.CurrentPageEnum);
            flow.PreviousPage(false);
            Assert.Equal(InstallerPage.Select, flow.CurrentPageEnum);
        }

        [Fact]
        public async Task ChooseListsTheModelsComponentsFromTheManifestAndTheirChoiceSetsTheNextPage()
        {
            using var store = NewStore();
            // Placing the .inf and its DLL in the driver store makes the driver count as
            // installed, so it starts up to date and unselected.
            InstallerStore.AddToDriverStore("pt_Label500.inf", "PT_500_d.dll");
            var flow = NewFlow(store);
            await ToChoose(flow);

            var components = flow.ChooseComponents.AllComponentVMs.ToList();
            Assert.Equal(new Enum[] { PrinterModel.LX500, SoftwareTitle.PrintHub }, components.Select(c => c.ComponentNameEnum));
            Assert.Equal(new[] { InstallerStore.FileVersion, InstallerStore.ProductVersion }, components.Select(c => c.ReleaseVersion));
            Assert.True(components[0].IsUpToDate);
            Assert.False(components[0].ShouldInstall);
            Assert.True(components[1].ShouldInstall);
            // With the driver left out, the flow skips InstallDriver and goes to USB printer
            // installation.
            Assert.Equal(InstallerPage.UsbPrinterInstallation, flow.PeekNextPage);

            components[0].ShouldInstall = true;
            // Choosing the driver puts InstallDriver back as the next page.
            Assert.Equal(InstallerPage.InstallDriver, flow.PeekNextPage);
            await Next(flow, InstallerPage.InstallDriver);
            Assert.True(flow.InstallComponents.Components.Single().Succeeded);
        }

        [Fact]
        public async Task TheNetworkPageFindsThePrinterByItsIpAddressAndTheRegistrationPageSubmitsTheRecordAndReportsARejection()
        {
            using var zoho = new ZohoCreatorService(0, "registration@example.com", "local-password");
            var settings = InstallerSettings.Load(new[] { $"zohoaccounts={zoho.Root}", $"zohocreator={zoho.Root}", $"zohoemail={zoho.Email}", "zohopassword=wrong" });
            using var store = NewStore();
            var messages = new Messages();
            var flow = NewFlow(store, messages);
            flow.ZohoApi = settings.GetZohoApi();
            await ToChoose(flow);
            // Deselecting every component keeps install pages out of the rest of the route.
            foreach (var component in flow.ChooseComponents.AllComponentVMs)
            {
                component.ShouldInstall = false;
            }

            flow.NavigateToPage(InstallerPage.NetworkPrinterInstallation);
            var device = new LoopbackPrinter("LX500");
            device.Start();
            try
            {
                // Opens or creates the printers key under HKLM and closes the handle at once, so
                // that the key exists before connecting.
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers")?.Close();
                await flow.NetworkPrinterInstallation.ConnectAsync("127.0.0.1");
                Assert.Equal("LX500", flow.NetworkPrinterInstallation.Printers.Single().CodeName);
            }
            finally
            {
                // Stopping the device in finally frees it even when an assertion above fails.
                device.Stop();
            }

            // From the network page, the next page is Register.
            await Next(flow, InstallerPage.Register);
            var register = flow.GenericRegister;
            register.Record.SerialNumber.Value = "SN1";

            await register.RegisterAsync();
            Assert.False(register.IsRegistered);
            // The rejected attempt leaves the record unregistered and shows exactly one message.
            Assert.Single(messages);

            settings.ZohoPassword = zoho.Password;
            // The register page gets a new API built with the right password.
            register.ZohoApi = settings.GetZohoApi();
            await register.RegisterAsync();
            Assert.True(register.IsRegistered);
            // Still one message: the successful registration showed none of its own.
            Assert.Single(messages);
            var added = zoho.Records.Single();
            Assert.Equal("Registration_Details", added.Form);
            Assert.Equal("SN1", added.Fields["Serial_Number"]);
            Assert.Equal("LX500", added.Fields["Label_Printers"]);
        }
    }
}
