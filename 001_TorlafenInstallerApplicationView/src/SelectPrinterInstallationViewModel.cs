/*
 * Backs the page where the user says whether the printer is connected by USB or over the network;
 * the flow reads InstallType to choose the next page.
 */
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;

namespace Torlafen.Installer.Application.ViewModel
{
    public class SelectPrinterInstallationViewModel : ViewModelBase
    {
        private PrinterInstallType _installType = PrinterInstallType.Usb;

        public SelectPrinterInstallationViewModel(INavigatePages pages, ITrace trace)
        {
            PageNavigator = pages;
            Trace = trace;
        }

        public INavigatePages PageNavigator { get; }
        public ITrace Trace { get; }

        public PrinterInstallType InstallType
        {
            get => _installType;
            set
            {
                if (Equals(value, _installType))
                {
                    return;
                }

                _installType = value;
                Trace.Info($"Connection type selected. [Type: {value}]");
                OnPropertyChanged();
            }
        }
    }
}
