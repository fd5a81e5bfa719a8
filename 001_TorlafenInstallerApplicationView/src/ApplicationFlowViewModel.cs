/*
 * Runs the installer as a page state machine. The constructor checks the model list, shows the
 * printer selection page and starts the manifest download. After that, the Next and Previous
 * commands ask PeekNextPage or PeekPreviousPage for a target and pass it to NavigateToPage. The
 * peek properties choose the target from the current page enum and shared state: the selected
 * printer, the vendor, the manifest and the chosen installation's components. NavigateToPage
 * creates or reuses the page view model and stores it in CurrentPage and in a typed property.
 * SelectedPrinterInstallation is built on entering Choose and every later page reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Torlafen.Common.LifeCycle;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;
using Torlafen.Common.UI.WPF.Command;
using Torlafen.Installer.Manifest;
using Torlafen.WEB;
using Torlafen.Zoho;

namespace Torlafen.Installer.Application.ViewModel
{
  public class ApplicationFlowViewModel : ViewModelBase, INavigatePages
  {
    public ApplicationFlowViewModel(IPageFactory factory,
                                    bool showRegistrationPage,
                                    IParseManifestFile manifestParser,
                                    IShutdownApplication shutdown,
                                    IEnumerable<PrinterModel> modelSelection,
                                    VersionPriority priority,
                                    Vendor oem,
                                    IWindowService windowService,
                                    ITrace trace,
                                    IFileStore fileStore)
    {
      Factory = factory;
      ShowRegistrationPage = showRegistrationPage;
      ManifestParser = manifestParser;
      ShutdownService = shutdown;
      ModelSelection = modelSelection;
      Priority = priority;
      Oem = oem;
      WindowService = windowService;
      Trace = trace;
      FileStore = fileStore;

      // A null or empty model list is rejected before any page is created or the manifest download
      // begins.
      if (ModelSelection == null || ModelSelection.Any() == false)
      {
        throw new InvalidOperationException("Must include at least one printer type to install.");
      }

      // This runs before the commands exist. CurrentPage is still null, so no OnNavigateAway is
      // called, and the Select branch creates SelectPrinter through the factory.
      NavigateToPage(InstallerPage.Select, false);
      // The returned task is not awaited, so the constructor returns while the download runs.
      // Manifest stays null until the download succeeds; a failure only sets ManifestError. A null
      // Manifest is what makes peekFromSetup route to MissingConnection.
      GetManifest();

      // Each command can execute only when the matching peek property has a value, the same check
      // NextPage and PreviousPage make before throwing InvalidOperationException.
      NextPageCommand = new RelayCommand(_ => NextPage(false), _ => PeekNextPage.HasValue);
      PreviousPageCommand = new RelayCommand(_ => PreviousPage(false), _ => PeekPreviousPage.HasValue);
    }

    #region Injected Services

    public IWindowService WindowService { get; }
    public IPageFactory Factory { get; }
    public IFileStore FileStore { get; }
    /// <summary>
    /// Set either by GetManifest after the first download or by the MissingConnection page's
    /// DownloadComplete handler; Choose passes it to NewInstallationInfo.
    /// </summary>
    public InstallerManifest Manifest { get; private set; }
    public IParseManifestFile ManifestParser { get; }
    public IEnumerable<PrinterModel> ModelSelection { get; }
    public Vendor Oem { get; }
    public bool ShowRegistrationPage { get; }
    public IShutdownApplication ShutdownService { get; }
    public ITrace Trace { get; }
    /// <summary>
    /// The Zoho Creator API the registration pages register with; App sets it from the settings.
    /// </summary>
    public ZohoCreatorApi ZohoApi { get; set; } = new ZohoCreatorApi(new HttpClient());
    private VersionPriority Priority { get; }

    #endregion

    #region ViewModels

    public SyranexRegisterViewModel SyranexRegister { get; set; }
    public ISelectComponentsForPrinter ChooseComponents { get; set; }
    public FinishViewModel Finish { get; set; }
    public InstallComponentsViewModel InstallComponents { get; set; }
    public InstallNetworkDevicesViewModel NetworkPrinterInstallation { get; set; }
    public LinkRegistrationVM GenericRegister { get; set; }
    public PTCreateVersionViewModel PTCreateVersion { get; set; }
    public SelectPrinterInstallationViewModel SelectConnectionType { get; set; }
    public ISelectPrinters SelectPrinter { get; set; }
    public SetupPrinterViewModel SetupPrinter { get; set; }
    public InstallUsbDevicesViewModel UsbPrinterInstallation { get; set; }

    private MissingConnectionViewModel MissingConnection { get; set; }

    #endregion

    #region Exposed Properties

    private object _currentPage;

    public object CurrentPage
    {
      get => _currentPage;
      set
      {
        _currentPage = value;
        OnPropertyChanged(nameof(CurrentPage));
      }
    }

    public InstallerPage CurrentPageEnum { get; private set; }

    private FileOperationError _manifestError;

    public FileOperationError ManifestError
    {
      get => _manifestError;
      set
      {
        _manifestError = value;
        OnPropertyChanged(nameof(ManifestError));
      }
    }

    #endregion

    #region Page navigation

    /// <summary>
    /// Each local function returns the page after its own page, or falls through to the next
    /// function when that page is skipped. Example: a Syranex install on Choose with no PTCreate
    /// selected, the driver not flagged and no Ethernet goes peekFromChoose, peekFromOptions,
    /// peekFromInstallDriver and returns UsbPrinterInstallation. The result is null for Select with
    /// no printer chosen and for pages with no forward step, such as Finish.
    /// </summary>
    public InstallerPage? PeekNextPage
    {
      get
      {
        InstallerPage? peekFromSelect()
        {
          // With no printer selected there is no next page, which also disables NextPageCommand.
          // Syranex and PrivateLabel skip Setup and go straight to the manifest check.
          return SelectPrinter.SelectedPrinter == null ? null : Oem == Vendor.Syranex || Oem == Vendor.PrivateLabel ? peekFromSetup() : InstallerPage.Setup;
        }

        InstallerPage peekFromSetup()
        {
          // Manifest is null until a download has been parsed, so in that case MissingConnection
          // is shown instead of Choose, which builds the installation from the manifest.
          return Manifest == null ? InstallerPage.MissingConnection : InstallerPage.Choose;
        }

        // The BarTender install, registration and Syranex workstation steps are each skipped in
        // turn when their condition is false.
        InstallerPage peekFromInstallSoftware()
        {
          return SelectedPrinterInstallation.HasBartender ? InstallerPage.BartenderInstall : peekFromBartenderInstall();
        }

        InstallerPage peekFromBartenderInstall()
        {
          return ShowRegistrationPage ? InstallerPage.Register : peekFromRegistration();
        }

        InstallerPage peekFromPrinterInstall()
        {
          return SelectedPrinterInstallation.SoftwareComponents.Any(s => s.ShouldInstall)
                 ? InstallerPage.InstallSoftware
                 : peekFromInstallSoftware();
        }

        InstallerPage peekFromSelectConnectionType()
        {
          return SelectConnectionType.InstallType == PrinterInstallType.Network
                 ? InstallerPage.NetworkPrinterInstallation
                 : InstallerPage.UsbPrinterInstallation;
        }

        InstallerPage peekFromInstallDriver()
        {
          return SelectedPrinterInstallation.HasEthernet
                 ? InstallerPage.SelectConnectionType
                 : InstallerPage.UsbPrinterInstallation;
        }

        InstallerPage peekFromOptions()
        {
          return SelectedPrinterInstallation.DriverComponent.ShouldInstall ? InstallerPage.InstallDriver : peekFromInstallDriver();
        }

        InstallerPage peekFromChoose()
        {
          // Uses the same filter as GetPTCreateSelectionPage, so PTCreateLicense is only returned
          // when that method will find a page to show.
          return (ChooseComponents.AllComponentVMs.OfType<PTCreateVersionViewModel>())
                                  .Where(pt => pt.ShouldInstall)
                                  .Any()
                 ? InstallerPage.PTCreateLicense
                 : peekFromOptions();
        }

        InstallerPage peekFromRegistration()
        {
          return Oem == Vendor.Syranex ? InstallerPage.SyranexWorkstationInstall : InstallerPage.Finish;
        }

        // On MissingConnection the switch runs as if on the page held in ContinuePage. For
        // example, if ContinuePage is Setup and DownloadComplete has filled Manifest,
        // peekFromSetup returns Choose.
        var page = CurrentPageEnum;
        if (page == InstallerPage.MissingConnection)
        {
          page = (CurrentPage as MissingConnectionViewModel).ContinuePage;
        }

        switch (page)
        {
          case InstallerPage.Select:
            return peekFromSelect();
          case InstallerPage.Setup:
            return peekFromSetup();
          case InstallerPage.Choose:
            return peekFromChoose();
          case InstallerPage.PTCreateLicense:
            return peekFromOptions();
          case InstallerPage.InstallDriver:
            return peekFromInstallDriver();
          case InstallerPage.SelectConnectionType:
            return peekFromSelectConnectionType();
          case InstallerPage.UsbPrinterInstallation:
          case InstallerPage.NetworkPrinterInstallation:
            return peekFromPrinterInstall();
          case InstallerPage.InstallSoftware:
            return peekFromInstallSoftware();
          case InstallerPage.BartenderInstall:
            return peekFromBartenderInstall();
          case InstallerPage.Register:
            return peekFromRegistration();
          case InstallerPage.SyranexWorkstationInstall:
            return InstallerPage.Finish;
          case InstallerPage.MissingConnection:
            return MissingConnection.ContinuePage;
          default:
            return null;
        }
      }
    }

    /// <summary>
    /// InstallDriver, SelectConnectionType, InstallSoftware and BartenderInstall return null, so
    /// Previous cannot reach any page before them. Select, MissingConnection and unlisted pages
    /// also return null. The local functions walk backwards over skipped pages. Example: a
    /// non-Syranex vendor on Finish, with ShowRegistrationPage false and no BarTender, ends in
    /// null, which disables Previous.
    /// </summary>
    public InstallerPage? PeekPreviousPage
    {
      get
      {
        InstallerPage? peekFromBartenderInstall() => null;

        InstallerPage? peekFromRegister() =>
          SelectedPrinterInstallation.HasBartender ? InstallerPage.BartenderInstall : peekFromBartenderInstall();

        InstallerPage? peekFromWorkstation() => ShowRegistrationPage ? InstallerPage.Register : peekFromRegister();

        InstallerPage? peekFromFinish() => Oem == Vendor.Syranex ? InstallerPage.SyranexWorkstationInstall : peekFromWorkstation();

        switch (CurrentPageEnum)
        {
          case InstallerPage.Setup:
            return InstallerPage.Select;
          case InstallerPage.Choose:
            // Syranex and PrivateLabel go back directly to Select; every other vendor goes back to Setup.
            return Oem == Vendor.Syranex || Oem == Vendor.PrivateLabel ? InstallerPage.Select : InstallerPage.Setup;
          case InstallerPage.PTCreateLicense:
            return InstallerPage.Choose;
          case InstallerPage.InstallDriver:
            return null;
          case InstallerPage.SelectConnectionType:
            return null;
          case InstallerPage.UsbPrinterInstallation:
          case InstallerPage.NetworkPrinterInstallation:
            return InstallerPage.SelectConnectionType;
          case InstallerPage.InstallSoftware:
            return null;
          case InstallerPage.BartenderInstall:
            return peekFromBartenderInstall();
          case InstallerPage.Register:
            return peekFromRegister();
          case InstallerPage.SyranexWorkstationInstall:
            return peekFromWorkstation();
          case InstallerPage.Finish:
            return peekFromFinish();
          default:
            return null;
        }
      }
    }

    public ICommand NextPageCommand { get; }
    public ICommand PreviousPageCommand { get; }

    #endregion

    #region Private properties

    /// <summary>
    /// Replaced each time Choose builds a new page; each later page view model is constructed with
    /// the instance current at that moment.
    /// </summary>
    public IPrinterInstallationInfo SelectedPrinterInstallation { get; set; }
    private Task InstallationTask { get; set; }

    #endregion

    #region Page navigation code

    /// <summary>
    /// The old page gets OnNavigateAway before CurrentPageEnum changes, and the new page gets
    /// OnNavigateTo after CurrentPage is set. Most pages are cached in typed properties and reused
    /// unless resetViewModel is true. MissingConnection, BartenderInstall and
    /// SyranexWorkstationInstall are created new on every visit. A value the switch does not list
    /// updates CurrentPageEnum but leaves CurrentPage, which then gets OnNavigateTo again.
    /// </summary>
    public void NavigateToPage(InstallerPage page, bool resetViewModel = false)
    {
      #region Logging

      Trace.Info($"Navigate to {page}. [Reset: {resetViewModel}]");

      #endregion

      var previousPage = CurrentPage as IPageViewModel;
      previousPage?.OnNavigateAway();

      // Captured before the enum is overwritten so that MissingConnection receives the page it was
      // reached from.
      var lastPage = CurrentPageEnum;
      CurrentPageEnum = page;

      switch (CurrentPageEnum)
      {
        case InstallerPage.Select:
          // A reset on Select disposes and clears the printer-dependent pages so the next pass
          // rebuilds them; SelectPrinter itself is kept and reused.
          if (resetViewModel)
          {
            SetupPrinter?.Dispose();
            SetupPrinter = null;
            ChooseComponents?.Dispose();
            ChooseComponents = null;
            PTCreateVersion?.Dispose();
            PTCreateVersion = null;
            InstallComponents?.Dispose();
            InstallComponents = null;
            GenericRegister?.Dispose();
            GenericRegister = null;
            SyranexRegister = null;
            UsbPrinterInstallation = null;
            NetworkPrinterInstallation = null;
            Finish?.Dispose();
            Finish = null;
          }

          if (SelectPrinter == null)
          {
            Trace.Info("Create new Select Printer Page");
            SelectPrinter = Factory.NewSelectPrinters(ModelSelection, this);
          }

          CurrentPage = SelectPrinter;
          break;
        case InstallerPage.Setup:
          if (SetupPrinter == null || resetViewModel)
          {
            SetupPrinter?.Dispose();

            #region Logging

            // SelectedPrinter.Value needs a chosen printer; PeekNextPage returns Setup only when
            // one is selected.
            Trace.Info($"Create new Setup Page - [Model: {SelectPrinter.SelectedPrinter.Value}]");

            #endregion

            SetupPrinter = new SetupPrinterViewModel(SelectPrinter.SelectedPrinter.Value, this, Trace);
          }

          CurrentPage = SetupPrinter;
          break;
        case InstallerPage.MissingConnection:
          // Next on MissingConnection itself keeps the page it was first reached from, so that the
          // flow can still move on once the manifest arrives.
          MissingConnection = new MissingConnectionViewModel(FileStore.GetManifestFileObject(), lastPage == InstallerPage.MissingConnection ? MissingConnection.ContinuePage : lastPage, this, Oem, ShutdownService, Trace);
          // Stores the parsed manifest so that PeekNextPage, evaluated through ContinuePage, can
          // move on to Choose.
          MissingConnection.DownloadComplete += (s, a) => { Manifest = ManifestParser.ParseManifest(a); };

          CurrentPage = MissingConnection;
          break;
        case InstallerPage.Choose:
          // A MissingConnection page being left is disposed here. SelectedPrinterInstallation is
          // then rebuilt from the current Manifest, and every later page reads this new object.
          if (ChooseComponents == null || resetViewModel)
          {
            (CurrentPage as MissingConnectionViewModel)?.Dispose();

            ChooseComponents?.Dispose();

            #region Logging

            Trace.Info("Create new Choose Components Page");

            #endregion

            SelectedPrinterInstallation = Factory.NewInstallationInfo(SelectPrinter.SelectedPrinter.Value, Priority, Manifest);
            ChooseComponents = Factory.NewSelectComponentsForPrinter(SelectedPrinterInstallation, this);
          }

          CurrentPage = ChooseComponents;
          break;
        case InstallerPage.PTCreateLicense:
          CurrentPage = GetPTCreateSelectionPage(resetViewModel);
          break;
        case InstallerPage.InstallDriver:
          CurrentPage = GetInstallPage(resetViewModel);
          // The driver install starts as soon as the page is shown. Its task is stored but not
          // awaited, so NavigateToPage returns at once.
          InstallationTask = InstallComponents.InstallDriver();
          break;
        case InstallerPage.SelectConnectionType:
          CurrentPage = GetSelectConnectionTypePage();
          break;
        case InstallerPage.UsbPrinterInstallation:
          if (UsbPrinterInstallation == null)
          {
            UsbPrinterInstallation = new InstallUsbDevicesViewModel(SelectedPrinterInstallation, this, Trace);
          }

          // Polling is started on every visit, including repeat visits that reuse the existing
          // view model.
          UsbPrinterInstallation.StartPolling();

          CurrentPage = UsbPrinterInstallation;
          break;
        case InstallerPage.NetworkPrinterInstallation:
          if (NetworkPrinterInstallation == null)
          {
            NetworkPrinterInstallation = new InstallNetworkDevicesViewModel(SelectedPrinterInstallation.Registration, this, Trace);
          }

          CurrentPage = NetworkPrinterInstallation;
          break;
        case InstallerPage.InstallSoftware:
          CurrentPage = GetInstallPage(resetViewModel);
          // Unless resetViewModel is true, this reuses the InstallComponents instance that ran the
          // driver install and starts the software install on it.
          InstallationTask = InstallComponents.InstallSoftware();
          break;
        case InstallerPage.Register:
          CurrentPage = GetRegistrationPage(resetViewModel);
          break;
        case InstallerPage.BartenderInstall:
          CurrentPage = new BarTenderInstallViewModel(SelectedPrinterInstallation.Model, this, Trace);
          break;
        case InstallerPage.SyranexWorkstationInstall:
          CurrentPage = new SyranexWorkstationInstallViewModel(this, Trace);
          break;
        case InstallerPage.Finish:
          CurrentPage = GetFinishPage(resetViewModel);
          break;
      }

      var nextPage = CurrentPage as IPageViewModel;
      nextPage?.OnNavigateTo();
    }

    /// <summary>
    /// Throws when PeekNextPage is null; NextPageCommand uses the same check as its CanExecute.
    /// </summary>
    public void NextPage(bool resetViewModel)
    {
      var page = PeekNextPage;
      if (page.HasValue == false)
      {
        throw new InvalidOperationException("There is no next page. Use `PeekNextPage()` to check.");
      }

      NavigateToPage(page.Value, resetViewModel);
    }

    public void PreviousPage(bool resetViewModel)
    {
      var page = PeekPreviousPage;
      if (page.HasValue == false)
      {
        throw new InvalidOperationException("There is no previous page. Use `PeekPreviousPage()` to check.");
      }

      NavigateToPage(page.Value, resetViewModel);
    }

    #endregion

    #region Private helpers

    private object GetFinishPage(bool resetViewModel)
    {
      if (Finish == null || resetViewModel)
      {
        #region Logging

        Trace.Info("Create new Finish Page");

        #endregion

        Finish = new FinishViewModel(SelectedPrinterInstallation, ShutdownService, this, Trace);
      }

      return Finish;
    }

    /// <summary>
    /// Shared by InstallDriver and InstallSoftware, so both installs run on one view model. A reset
    /// first disposes that instance and then builds a new one.
    /// </summary>
    private object GetInstallPage(bool resetViewModel)
    {
      if (InstallComponents == null || resetViewModel)
      {
        InstallComponents?.Dispose();

        #region Logging

        Trace.Info("Create new Install Components Page");

        #endregion

        InstallComponents = new InstallComponentsViewModel(SelectedPrinterInstallation, FileStore, Trace, this);
      }

      return InstallComponents;
    }

    /// <summary>
    /// On failure Manifest keeps its value and the error is published through ManifestError, which
    /// raises PropertyChanged. On success the locally received file is parsed by ManifestParser.
    /// </summary>
    private async Task GetManifest()
    {
      var result = await FileStore.GetManifestFileObject().ReceiveInLocalDirectoryAsync();
      if (result.Result == false)
      {
        ManifestError = result.Error;

        #region Logging

        Trace.Warning($"Manifest failed. [Error: {ManifestError}]");

        #endregion

        return;
      }

      Manifest = ManifestParser.ParseManifest(result);
      Trace.Info("Manifest downloaded and parsed successfully.");
    }

    private object GetPTCreateSelectionPage(bool resetViewModel)
    {
      if (PTCreateVersion == null || resetViewModel)
      {
        PTCreateVersion?.Dispose();

        // Takes the first PTCreate component marked for install. The page shown is that
        // component's own view model, not a new one.
        var ptCreate = (ChooseComponents.AllComponentVMs.OfType<PTCreateVersionViewModel>())
                                        .Where(pt => pt.ShouldInstall)
                                        .FirstOrDefault();

        if (ptCreate != null)
        {
          #region Logging

          Trace.Info("Create new PTCreate Version select page");

          #endregion

          PTCreateVersion = ptCreate;
        }
        else
        {
          throw new InvalidOperationException("Cannot go to PTCreate if PTCreate is not scheduled for install");
        }
      }

      return PTCreateVersion;
    }

    private object GetRegistrationPage(bool resetViewModel)
    {
      // General and OverTheTop share the link registration page and Syranex has its own. Any
      // other vendor, PrivateLabel included, throws ArgumentOutOfRangeException on reaching
      // Register.
      switch (Oem)
      {
        case Vendor.General:
        case Vendor.OverTheTop:
          if (GenericRegister == null || resetViewModel)
          {
            #region Logging

            Trace.Info("Create new Register Page");

            #endregion

            GenericRegister = new LinkRegistrationVM(SelectedPrinterInstallation, Oem, this, WindowService, Trace) { ZohoApi = ZohoApi };
          }

          return GenericRegister;
        case Vendor.Syranex:
          if (SyranexRegister == null || resetViewModel)
          {
            #region Logging

            Trace.Info("Creating new Syranex Registration Page");

            #endregion

            SyranexRegister = new SyranexRegisterViewModel(SelectedPrinterInstallation, this, WindowService, Trace) { ZohoApi = ZohoApi };
          }

          return SyranexRegister;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Created once and never reset, so later visits reuse the same instance along with its
    /// InstallType.
    /// </summary>
    private SelectPrinterInstallationViewModel GetSelectConnectionTypePage()
    {
      if (SelectConnectionType == null)
      {
        SelectConnectionType = new SelectPrinterInstallationViewModel(this, Trace);
      }

      return SelectConnectionType;
    }

    #endregion
  }
}
