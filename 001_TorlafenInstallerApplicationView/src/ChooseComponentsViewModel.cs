/*
 * Builds the component-selection page. It takes the driver plus every software title, wraps each
 * in an EditComponentViewModel, and sorts them into required, optional and up-to-date groups. The
 * two PTCreate titles are pulled out and shown as one PTCreateVersionViewModel, but only when both
 * exist. The groups are lazy queries over the shared wrappers, so ShouldInstall changes show up in
 * them at once, and each change also re-announces NextPage. Confirming logs the chosen titles and
 * moves to the next page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;
using Torlafen.Common.UI.WPF.Command;
using Torlafen.Installer.Application.ViewModel;

namespace Torlafen.Installer.Application.ViewModel
{
    public class ChooseComponentsViewModel : ViewModelBase, ISelectComponentsForPrinter
    {
        public ChooseComponentsViewModel(IPrinterInstallationInfo installationInfo, ITrace trace, INavigatePages pages)
        {
            InstallationInfo = installationInfo;
            Trace = trace;
            PageNavigator = pages;

            // The driver always comes first, followed by the software in the order
            // PrinterInstallationInfo built it.
            AllComponents = new IInstallationInfo[] { InstallationInfo.DriverComponent }.Concat(InstallationInfo.SoftwareComponents);

            SoftwareInformation? pTCreateGui = null;
            SoftwareInformation? pTCreateDll = null;

            IList<IInstallationInfo> nonPTCreateComponents = new List<IInstallationInfo>();
            foreach (var component in AllComponents)
            {
                // The driver, and anything else that is not SoftwareInformation, passes through
                // untouched.
                if (!(component is SoftwareInformation softwareInfo))
                {
                    nonPTCreateComponents.Add(component);
                    continue;
                }

                switch (softwareInfo.Title)
                {
                    case SoftwareTitle.PTCreateGo:
                        pTCreateGui = softwareInfo;
                        break;
                    case SoftwareTitle.PTCreateLab:
                        pTCreateDll = softwareInfo;
                        break;
                    default:
                        nonPTCreateComponents.Add(component);
                        break;
                }
            }
            var componentViewModels = nonPTCreateComponents.Select(c => new EditComponentViewModel(c, c.IsComponentRequired(installationInfo.Model), Trace)).ToList();

            // With only one PTCreate title present, neither is shown on this page, but each keeps
            // whatever ShouldInstall value it already had.
            if (pTCreateGui is null || pTCreateDll is null)
            {
                Trace.Warning("Did not receive both PTCreate versions. Not displaying this software.");
            }
            else
            {
                componentViewModels.Add(new PTCreateVersionViewModel(pTCreateGui, pTCreateDll, InstallationInfo, PageNavigator, Trace));
            }

            foreach (var componentViewModel in componentViewModels)
            {
                // Re-announcing NextPage makes the view read PeekNextPage again after every
                // toggle.
                componentViewModel.ShouldInstallChanged += ((_, _) => OnPropertyChanged(nameof(NextPage)));
                Trace.Info($"{componentViewModel.ComponentNameEnum} - Installed [{componentViewModel.InstalledVersion} : {componentViewModel.IsUpToDate}] - Release [{componentViewModel.ReleaseVersion}]");
            }

            AllComponentVMs = componentViewModels;
            // These are deferred Where queries, re-evaluated each time the view or a Has property
            // reads them.
            RequiredComponents = componentViewModels.Where(e => e.IsRequired && !e.IsUpToDate);
            OptionalComponents = componentViewModels.Where(e => !e.IsRequired && !e.IsUpToDate);
            UpToDateComponents = componentViewModels.Where(e => e.IsUpToDate);

            ReturnCommand = new RelayCommand(Return);
            ConfirmInstallationCommand = new RelayCommand(obj => ConfirmInstallation());
        }

        public IPrinterInstallationInfo InstallationInfo { get; }
        public INavigatePages PageNavigator { get; }
        public ITrace Trace { get; }
        public ICommand ConfirmInstallationCommand { get; }
        public ICommand ReturnCommand { get; }
        public ICommand SkipToRegistrationCommand { get; }
        /// <summary>
        /// Required items count as chosen even when deselected; optional ones count only when
        /// ticked.
        /// </summary>
        public bool HasChosenComponentsToInstall => RequiredComponents.Any() || OptionalComponents.Any(p => p.ShouldInstall);
        public bool HasOptionalComponents => OptionalComponents.Any();
        public bool HasRequiredComponents => RequiredComponents.Any();
        public bool HasUpToDateComponents => UpToDateComponents.Any();
        public bool IsAllUpToDate => !HasRequiredComponents && !HasOptionalComponents;
        /// <summary>
        /// Value on a null InstallerPage? throws, so this assumes the navigator always has a next
        /// page here.
        /// </summary>
        public InstallerPage NextPage => PageNavigator.PeekNextPage!.Value;
        public IEnumerable<EditComponentViewModel> AllComponentVMs { get; }
        public IEnumerable<EditComponentViewModel> OptionalComponents { get; }
        public IEnumerable<EditComponentViewModel> RequiredComponents { get; }
        public IEnumerable<EditComponentViewModel> UpToDateComponents { get; }

        private IEnumerable<IInstallationInfo> AllComponents { get; }
        private IEnumerable<IInstallationInfo> ComponentsToInstall => AllComponents.Where(c => c.ShouldInstall);

        private void ConfirmInstallation()
        {
            if (ComponentsToInstall.Any())
            {
                var all = AllComponents.Where(c => c.ShouldInstall);
                // Names software by title and the driver by its model plus " Driver". Aggregate
                // without a seed needs a non-empty sequence, which the Any check guarantees. With
                // the PTouch2422 driver and Snap selected, it logs "PTouch2422 Driver, Snap".
                var title = ComponentsToInstall.Select(c => c is SoftwareInformation s ? s.Title.ToString() : (c is PrinterDriverInformation ? ((PrinterDriverInformation)c).Model.ToString() + " Driver" : "")).Aggregate((a, b) => a + ", " + b);
                Trace.Info("Confirming installation selection. [ToInstall: " + title + "]");
            }
            else
            {
                Trace.Info("No components selected to install. Continue to next page.");
            }

            // Navigation proceeds whether or not anything is selected.
            PageNavigator.NextPage();
        }

        private void Return(object obj)
        {
            PageNavigator.PreviousPage();
        }
    }
}
