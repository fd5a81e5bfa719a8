/*
 * Starts the installer: reads the settings, sends the trace to a log file in the log folder,
 * builds the file store for the vendor's locations and the flow view model with the settings' Zoho
 * API for registration, and shows the main window with the flow as its data context.
 */
using System.Diagnostics;
using System.Windows;
using Torlafen.Common.Logging;
using Torlafen.Installer.Application.ViewModel;
using Torlafen.Installer.Manifest;
using Torlafen.WEB;

namespace Torlafen.Installer.Application
{
    public partial class App
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            var settings = InstallerSettings.Load(e.Args);

            var source = new TraceSource("Torlafen.Installer", SourceLevels.All);
            source.Listeners.Add(new ArchivableFileListener(settings.LogFolder, "Installer.log", true));
            var trace = TracerST.Instance;
            trace.AssociateSource(source);
            trace.Info($"Installer started. [Vendor: {settings.Vendor}] [Models: {string.Join(",", settings.Models)}] [Mode: {settings.Mode}]");

            var fileStore = new FileStore(settings.GetFileStoreLocations(), trace, settings.Mode);
            var flow = new ApplicationFlowViewModel(new ViewModelFactory(trace),
                                                    settings.ShowRegistrationPage,
                                                    new ManifestFileParser(),
                                                    new ApplicationShutdown(),
                                                    settings.Models,
                                                    VersionPriority.Release,
                                                    settings.Vendor,
                                                    new MessageBoxWindowService(),
                                                    trace,
                                                    fileStore) { ZohoApi = settings.GetZohoApi() };

            MainWindow = new MainWindow { DataContext = flow };
            MainWindow.Show();
        }
    }
}
