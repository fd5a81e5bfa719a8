/*
 * Backs the page shown when the installer manifest could not be received. The user can retry the
 * download or close the installer. A successful retry raises DownloadComplete with the received
 * file, which the flow parses into its manifest; ContinuePage is the page the flow goes on from
 * once it has one.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Torlafen.Common.LifeCycle;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;
using Torlafen.Common.UI.WPF.Command;
using Torlafen.WEB;

namespace Torlafen.Installer.Application.ViewModel
{
    public class MissingConnectionViewModel : ViewModelBase
    {
        private FileOperationError _error;
        private bool _isDownloading;

        public MissingConnectionViewModel(IFileStoreObject manifestObj, InstallerPage lastPage, INavigatePages pages, Vendor oem, IShutdownApplication shutdown, ITrace trace)
        {
            ManifestObject = manifestObj;
            ContinuePage = lastPage;
            PageNavigator = pages;
            Oem = oem;
            ShutdownService = shutdown;
            Trace = trace;

            RetryCommand = new RelayCommand(_ => RetryAsync(), _ => !IsDownloading);
            CloseCommand = new RelayCommand(_ => ShutdownService.Shutdown());
        }

        public event EventHandler<FilePackage> DownloadComplete;

        public InstallerPage ContinuePage { get; }
        public IFileStoreObject ManifestObject { get; }
        public Vendor Oem { get; }
        public INavigatePages PageNavigator { get; }
        public IShutdownApplication ShutdownService { get; }
        public ITrace Trace { get; }

        public ICommand CloseCommand { get; }
        public RelayCommand RetryCommand { get; }

        public FileOperationError Error
        {
            get => _error;
            private set
            {
                _error = value;
                OnPropertyChanged();
            }
        }

        public bool IsDownloading
        {
            get => _isDownloading;
            private set
            {
                _isDownloading = value;
                OnPropertyChanged();
                RetryCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Receives the manifest again. On failure only Error is set; on success DownloadComplete
        /// is raised.
        /// </summary>
        public async Task RetryAsync()
        {
            Trace.Info($"Retrying manifest download. [Resource: {ManifestObject.ResourcePath}]");
            IsDownloading = true;
            try
            {
                var result = await ManifestObject.ReceiveInLocalDirectoryAsync();
                if (result.Result == false)
                {
                    Trace.Warning($"Manifest retry failed. [Error: {result.Error}]");
                    Error = result.Error;
                    return;
                }

                Error = FileOperationError.None;
                DownloadComplete?.Invoke(this, result);
            }
            catch (Exception ex)
            {
                Trace.Error(ExceptionMessage.Handled(ex, "Exception encountered while retrying the manifest download."));
                Error = FileOperationError.Unknown;
            }
            finally
            {
                IsDownloading = false;
            }
        }
    }
}
