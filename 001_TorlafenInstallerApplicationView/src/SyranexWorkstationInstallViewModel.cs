/*
 * Backs a page that sends the user to the Syranex workstation download site. Its command prefixes
 * https to the scheme-less address and opens it through WebLauncher, and the page navigator is
 * exposed unchanged.
 */
using System;
using System.Windows.Input;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;
using Torlafen.Common.UI.WPF.Command;

namespace Torlafen.Installer.Application.ViewModel
{
    public class SyranexWorkstationInstallViewModel : ViewModelBase
    {
        public SyranexWorkstationInstallViewModel(INavigatePages pageNavigator, ITrace trace)
        {
            PageNavigator = pageNavigator;
            Trace = trace;

            OpenSyranexWorkstationWebpageCommand = new RelayCommand(_ => OpenWorkstationDownloadPage());
        }

        private ITrace Trace { get; }
        public INavigatePages PageNavigator { get; }
        public ICommand OpenSyranexWorkstationWebpageCommand { get; }
        public string SyranexWorkstationInstallUrl => "workstation.labelpartner.example";

        public void OpenWorkstationDownloadPage()
        {
            WebLauncher.OpenUrl(new Uri($"https://{SyranexWorkstationInstallUrl}"), Trace);
        }
    }
}
