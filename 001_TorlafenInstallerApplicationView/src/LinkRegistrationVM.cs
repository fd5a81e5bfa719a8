/*
 * Backs the product registration page. The user fills in the registration record, whose product
 * family and printer are preset from the installed model, and Register authenticates with the
 * Zoho Creator API unless it holds a token, then adds the record to the product registration
 * application. A rejected or failed registration is shown through the window service; the user
 * may go on without registering.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Common.LifeCycle;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;
using Torlafen.Common.UI.WPF.Command;
using Torlafen.Zoho;

namespace Torlafen.Installer.Application.ViewModel
{
    public class LinkRegistrationVM : ViewModelBase
    {
        private bool _isRegistered;
        private bool _isRegistering;

        public LinkRegistrationVM(IPrinterInstallationInfo info, Vendor oem, INavigatePages pages, IWindowService windowService, ITrace trace)
        {
            Info = info;
            Oem = oem;
            PageNavigator = pages;
            WindowService = windowService;
            Trace = trace;

            // The record is built for the product registration details form, with the product
            // families from SelectionFactory offered as its choices.
            Record = new RegistrationRecordBuilder(TorlafenZohoApplications.ProductRegistrations.RegistrationDetailsForm, new SelectionFactory().GetProductFamilies());
            // The installed model's name preselects the matching product family, so the user
            // starts with it already chosen.
            Record.ProductFamily.SelectProductFamilyFromPrinter(Info.Model.ToString());

            // Registering is refused while a request runs and after one has succeeded, so a second
            // click cannot send the record while the first is pending or after it was accepted.
            RegisterCommand = new RelayCommand(_ => RegisterAsync(), _ => !IsRegistering && !IsRegistered);
        }

        public IPrinterInstallationInfo Info { get; }
        public Vendor Oem { get; }
        public INavigatePages PageNavigator { get; }
        public IWindowService WindowService { get; }
        public ITrace Trace { get; }
        public RegistrationRecordBuilder Record { get; }
        public RelayCommand RegisterCommand { get; }
        /// <summary>
        /// Set after construction and needed by RegisterAsync, which sends every request through
        /// it.
        /// </summary>
        public ZohoCreatorApi ZohoApi { get; set; }

        public bool IsRegistered
        {
            get => _isRegistered;
            private set
            {
                _isRegistered = value;
                OnPropertyChanged();
                // Both state setters tell RegisterCommand to check again, since its enabled state
                // is read from these two flags.
                RegisterCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsRegistering
        {
            get => _isRegistering;
            private set
            {
                _isRegistering = value;
                OnPropertyChanged();
                RegisterCommand.RaiseCanExecuteChanged();
            }
        }

        public async Task RegisterAsync()
        {
            Trace.Info($"Registering product. [Model: {Info.Model}] [Vendor: {Oem}]");
            IsRegistering = true;
            try
            {
                // Authenticate runs only when no token is held; a refused account becomes an
                // exception, so it takes the catch path and that path's message.
                if (ZohoApi.AuthenticationToken == null && !await ZohoApi.Authenticate())
                {
                    throw new InvalidOperationException("The Zoho Creator account was refused.");
                }

                var result = await ZohoApi.AddRecord(Record);
                if (result.Success)
                {
                    Trace.Info("Product registered.");
                    // Setting IsRegistered disables RegisterCommand for good; the return still
                    // passes through finally.
                    IsRegistered = true;
                    return;
                }

                // A rejected record leaves IsRegistered false, so the command stays enabled for
                // another try after the user edits the details.
                Trace.Warning($"Product registration not accepted. [Status: {string.Join(", ", result.StatusList)}]");
                WindowService.ShowMessage("Registration", "The registration was not accepted. Please check the details and try again.");
            }
            catch (Exception ex)
            {
                // Every failure here, including a refused account, is traced as an error and shown
                // to the user as a connection problem.
                Trace.Error(ExceptionMessage.Handled(ex, "Exception encountered while registering the product."));
                WindowService.ShowMessage("Registration", "The registration could not be sent. Please check the connection and try again.");
            }
            finally
            {
                // Runs on success, rejection and failure alike, so IsRegistering never keeps the
                // command disabled once a request has ended.
                IsRegistering = false;
            }
        }
    }
}
