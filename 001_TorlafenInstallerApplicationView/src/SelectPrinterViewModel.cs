/*
 * Backs the first page, where the user picks the printer model to install from the models the
 * installer was started with; the flow reads SelectedPrinter to decide whether Next is possible.
 */
using System.Collections.Generic;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;

namespace Torlafen.Installer.Application.ViewModel
{
    public class SelectPrinterViewModel : ViewModelBase, ISelectPrinters
    {
        private PrinterModel? _selectedPrinter;

        public SelectPrinterViewModel(IEnumerable<PrinterModel> modelSelection, INavigatePages pages, ITrace trace)
        {
            Printers = modelSelection;
            PageNavigator = pages;
            Trace = trace;
        }

        public INavigatePages PageNavigator { get; }
        public IEnumerable<PrinterModel> Printers { get; }
        public ITrace Trace { get; }

        public PrinterModel? SelectedPrinter
        {
            get => _selectedPrinter;
            set
            {
                if (Equals(value, _selectedPrinter))
                {
                    return;
                }

                _selectedPrinter = value;
                Trace.Info($"Printer selected. [Model: {value}]");
                OnPropertyChanged();
            }
        }
    }
}
