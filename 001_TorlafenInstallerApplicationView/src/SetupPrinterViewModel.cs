/*
 * Backs the page that tells the user to set up the chosen printer before the installer goes on.
 */
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;

namespace Torlafen.Installer.Application.ViewModel
{
    public class SetupPrinterViewModel : ViewModelBase
    {
        public SetupPrinterViewModel(PrinterModel model, INavigatePages pages, ITrace trace)
        {
            Model = model;
            PageNavigator = pages;
            Trace = trace;
        }

        public PrinterModel Model { get; }
        public INavigatePages PageNavigator { get; }
        public ITrace Trace { get; }
    }
}
