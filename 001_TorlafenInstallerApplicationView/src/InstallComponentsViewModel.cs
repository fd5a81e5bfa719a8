/*
 * Backs the install page, used twice by the flow: InstallDriver installs the printer driver and
 * InstallSoftware the chosen software titles. Each component's package is received from the file
 * store (packages are zips that the file store extracts to a folder) and handed to its installer
 * from 002: DriverInstaller for the driver, PTCreateInstaller for the PTCreate titles, MsiInstaller
 * when the package holds an .msi and ExeInstaller otherwise. Each component gets one entry in
 * Components with its progress and result; IsInstalling is true while either install runs.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;
using Torlafen.Installer.Implementations;
using Torlafen.Installer.Manifest;
using Torlafen.WEB;

namespace Torlafen.Installer.Application.ViewModel
{
    public class InstallComponentsViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed to the .exe installers so that they run without asking.
        /// </summary>
        private const string ExeInstallerArguments = "/quiet /norestart";

        private bool _isInstalling;

        public InstallComponentsViewModel(IPrinterInstallationInfo info, IFileStore fileStore, ITrace trace, INavigatePages pages)
        {
            Info = info;
            FileStore = fileStore;
            Trace = trace;
            PageNavigator = pages;
        }

        public ObservableCollection<ComponentInstallViewModel> Components { get; } = new ObservableCollection<ComponentInstallViewModel>();
        public IFileStore FileStore { get; }
        public IPrinterInstallationInfo Info { get; }
        public INavigatePages PageNavigator { get; }
        public ITrace Trace { get; }

        public bool IsInstalling
        {
            get => _isInstalling;
            private set
            {
                _isInstalling = value;
                OnPropertyChanged();
            }
        }

        public async Task InstallDriver()
        {
            var driver = Info.DriverComponent;
            var status = new ComponentInstallViewModel($"{driver.Model} Driver");
            Components.Add(status);
            IsInstalling = true;
            try
            {
                var folder = await ReceivePackageAsync(FileStore.GetDriverUpdateObject(driver.Model, driver.Version), status);
                if (folder is null)
                {
                    return;
                }

                var installer = new DriverInstaller(driver.HardwareID, Info.Registration, Trace);
                var progress = new ReportProgress<InstallDriverProgress>(p => status.Status = p.ErrorMessage ?? p.InstallEvent.ToString());
                status.Succeeded = await installer.InstallAsync(folder, driver.Version, progress);
            }
            catch (Exception ex)
            {
                Trace.Error(ExceptionMessage.Handled(ex, "Exception encountered while installing the driver."));
                status.Status = ex.Message;
                status.Succeeded = false;
            }
            finally
            {
                IsInstalling = false;
            }
        }

        public async Task InstallSoftware()
        {
            IsInstalling = true;
            try
            {
                foreach (var software in Info.SoftwareComponents.Where(s => s.ShouldInstall).ToList())
                {
                    var status = new ComponentInstallViewModel(software.Title.ToString());
                    Components.Add(status);
                    try
                    {
                        var folder = await ReceivePackageAsync(FileStore.GetSoftwareUpdateObject(software.Title, software.Version), status);
                        if (folder is null)
                        {
                            continue;
                        }

                        var installer = GetSoftwareInstaller(software, folder);
                        var progress = new ReportProgress<InstallSoftwareProgress>(p => status.Status = p.ErrorMessage ?? p.InstallEvent.ToString());
                        status.Succeeded = await installer.InstallAsync(folder, software.Version, progress);
                    }
                    catch (Exception ex)
                    {
                        Trace.Error(ExceptionMessage.Handled(ex, $"Exception encountered while installing {software.Title}."));
                        status.Status = ex.Message;
                        status.Succeeded = false;
                    }
                }
            }
            finally
            {
                IsInstalling = false;
            }
        }

        private SoftwareInstaller GetSoftwareInstaller(SoftwareInformation software, string folder)
        {
            switch (software.Title)
            {
                case SoftwareTitle.PTCreateGo:
                case SoftwareTitle.PTCreateLab:
                    return new PTCreateInstaller(Info.SelectedPTCreateVersion, software.CurrentInstallation, ExeInstallerArguments, Trace);
                default:
                    return Directory.GetFiles(folder, "*.msi").Any()
                           ? new MsiInstaller(software.CurrentInstallation, software.Title, Trace)
                           : new ExeInstaller(software.Title, software.CurrentInstallation, ExeInstallerArguments, Trace);
            }
        }

        /// <summary>
        /// Returns the local folder of the package, or null when it could not be received.
        /// </summary>
        private async Task<string> ReceivePackageAsync(IFileStoreObject package, ComponentInstallViewModel status)
        {
            Trace.Info($"Receiving package. [Resource: {package.ResourcePath}]");
            status.Status = "Downloading";
            var downloadProgress = new ReportProgress<DownloadProgress>(p => status.Percent = p.PercentDownloaded);
            var result = await package.ReceiveInLocalDirectoryAsync(downloadProgress, null, CancellationToken.None);
            if (result.Result == false)
            {
                Trace.Warning($"Package not received. [Resource: {package.ResourcePath}] [Error: {result.Error}]");
                status.Status = result.Error.ToString();
                status.Succeeded = false;
                return null;
            }

            return result;
        }

        /// <summary>
        /// Hands each report on at once, on the reporting thread.
        /// </summary>
        private class ReportProgress<T> : IProgress<T>
        {
            private readonly Action<T> _report;

            public ReportProgress(Action<T> report)
            {
                _report = report;
            }

            public void Report(T value) => _report(value);
        }
    }
}
