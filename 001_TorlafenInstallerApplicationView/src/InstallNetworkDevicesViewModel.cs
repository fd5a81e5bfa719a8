/*
 * Backs the page for a printer connected over the network. Searching looks for printers of the
 * model's registration on the network; a printer can also be reached by its address. Found
 * printers are listed in Printers. The printer collection is built on the first search.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;
using Torlafen.Common.UI.WPF.Command;
using Torlafen.Print;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.Registration.PredicatedObject;

namespace Torlafen.Installer.Application.ViewModel
{
    public class InstallNetworkDevicesViewModel : ViewModelBase
    {
        private string _address;

        public InstallNetworkDevicesViewModel(PredicateAttributedObject<IDeviceFactory> registration, INavigatePages pages, ITrace trace)
        {
            Registration = registration;
            PageNavigator = pages;
            Trace = trace;

            // SearchCommand is always enabled; ConnectCommand is enabled only while Address holds
            // something other than white space.
            SearchCommand = new RelayCommand(_ => SearchAsync());
            ConnectCommand = new RelayCommand(_ => ConnectAsync(Address), _ => !string.IsNullOrWhiteSpace(Address));
        }

        public PredicateAttributedObject<IDeviceFactory> Registration { get; }
        public INavigatePages PageNavigator { get; }
        public ITrace Trace { get; }
        public ICommand SearchCommand { get; }
        public RelayCommand ConnectCommand { get; }
        public ObservableCollection<ITorlafenPrinter> Printers { get; } = new ObservableCollection<ITorlafenPrinter>();

        /// <summary>
        /// The IP address or host name typed by the user.
        /// </summary>
        public string Address
        {
            get => _address;
            set
            {
                _address = value;
                OnPropertyChanged();
                // ConnectCommand's enabled state depends on Address, so each edit tells the
                // command to check it again.
                ConnectCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Built by GetCollection on first use and then shared by SearchAsync and ConnectAsync.
        /// </summary>
        private IPrinterCollection Collection { get; set; }

        public async Task SearchAsync()
        {
            Trace.Info("Searching for network printers.");
            try
            {
                var found = await GetCollection().RefreshTcpIpPrintersAsync();
                // Printers already listed are skipped, so repeated searches add only newly found
                // ones; the check uses Contains, which relies on the printers' own equality.
                foreach (var printer in found.Where(p => !Printers.Contains(p)))
                {
                    Printers.Add(printer);
                }
            }
            catch (Exception ex)
            {
                // A failed search is only traced, and Printers keeps what it held.
                Trace.Warning(ExceptionMessage.Handled(ex, "Exception encountered while searching for network printers."));
            }
        }

        public async Task ConnectAsync(string address)
        {
            Trace.Info($"Connecting to network printer. [Address: {address}]");
            try
            {
                var printer = IPAddress.TryParse(address, out var ipAddress)
                    ? await GetCollection().RefreshTcpPrinter(ipAddress)
                    : await GetCollection().RefreshTcpPrinter(address);
                // A null result adds nothing, and neither does a printer already in the list.
                if (printer != null && !Printers.Contains(printer))
                {
                    Printers.Add(printer);
                }
            }
            catch (Exception ex)
            {
                // Connection errors are traced as warnings and do not leave this method.
                Trace.Warning(ExceptionMessage.Handled(ex, "Exception encountered while connecting to a network printer."));
            }
        }

        private IPrinterCollection GetCollection()
        {
            // The ??= builds the collection once from the model's registration, with network
            // printers enabled and tracing to the trace source; later calls return that same
            // collection.
            return Collection ??= PrinterCollection.Builder.FromRegistrations(Registration)
                .EnableNetworkPrinters()
                .WithTracing(Trace.TraceSource)
                .Build();
        }
    }
}
