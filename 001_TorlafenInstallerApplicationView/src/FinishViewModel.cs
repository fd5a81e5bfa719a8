/*
 * Backs the final page, which lists launchable installed software, lets the user untick entries,
 * and can launch the ticked ones and shut the installer down. The constructor keeps titles that
 * have an installed version and that ShouldLaunch accepts, collapsing the PTCreate pair to one
 * entry. Each kept title is wrapped in a SoftwareLauncher inside a ShouldDecorator that starts
 * ticked. Launcher change notifications refresh WillLaunch and the launch command's enabled state.
 * Going back is allowed only while the navigator reports a previous page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Torlafen.Common.LifeCycle;
using Torlafen.Common.UI.WPF;
using Torlafen.Common.UI.WPF.Command;

namespace Torlafen.Installer.Application.ViewModel
{
    public class FinishViewModel : ViewModelBase
    {
        public FinishViewModel(IPrinterInstallationInfo info, IShutdownApplication shutdownService, INavigatePages pages, Common.Logging.ITrace trace)
        {
            Info = info;
            ShutdownService = shutdownService;
            PageNavigator = pages;
            Trace = trace;

            // The filter runs during ToList, and ShouldLaunch throws for any title not listed
            // there. Every installed title must therefore appear in one of its two lists or this
            // page fails to build.
            var installedSoftware = GetFilteredSoftwareComponents(info)
                .Where(c => c.GetInstalledVersion() is not null && ShouldLaunch(c.Title))
                .Select(c =>
                {
                    var launcher = new SoftwareLauncher(c, Trace);
                    launcher.PropertyChanged += (_, _) =>
                    {
                        OnPropertyChanged(nameof(WillLaunch));
                        // LaunchAndCloseCommand is assigned below, after ToList, but this handler
                        // only runs on later notifications, by which time the command exists.
                        LaunchAndCloseCommand.RaiseCanExecuteChanged();
                    };

                    return new ShouldDecorator<ILaunch>(launcher);
                })
                .ToList();

            InstalledSoftware = installedSoftware;
            // Launch runs before Close; if a launch throws, Close is not reached.
            LaunchAndCloseCommand = new RelayCommand(obj =>
            {
                Launch();
                Close();
            }, obj => WillLaunch);
            PreviousPageCommand = new RelayCommand(obj => ReviewRegistration(), _ => PageNavigator.PeekPreviousPage is not null);
            CloseCommand = new RelayCommand(obj => Close());
        }

        public IPrinterInstallationInfo Info { get; }
        public INavigatePages PageNavigator { get; }
        public IShutdownApplication ShutdownService { get; }
        public Common.Logging.ITrace Trace { get; }

        public ICommand CloseCommand { get; }
        public RelayCommand LaunchAndCloseCommand { get; }
        public ICommand PreviousPageCommand { get; }

        /// <summary>
        /// Returns every title except the PTCreate pair, then adds at most one of the pair. That is
        /// the variant matching SelectedPTCreateVersion if installed, otherwise the other variant
        /// if it is installed. With GUI selected but only PTCreateLab installed, PTCreateLab is
        /// added. If only one of the pair is in the list, neither is returned.
        /// </summary>
        private static IEnumerable<SoftwareInformation> GetFilteredSoftwareComponents(IPrinterInstallationInfo info)
        {
            SoftwareInformation? pTCreateGui = null;
            SoftwareInformation? pTCreateDll = null;
            IList<SoftwareInformation> nonPTCreateComponents = new List<SoftwareInformation>();

            foreach (var component in info.SoftwareComponents)
            {
                switch (component.Title)
                {
                    case SoftwareTitle.PTCreateGo:
                        {
                            pTCreateGui = component;
                            break;
                        }

                    case SoftwareTitle.PTCreateLab:
                        {
                            pTCreateDll = component;
                            break;
                        }

                    default:
                        {
                            nonPTCreateComponents.Add(component);
                            break;
                        }
                }
            }

            if (pTCreateGui is null || pTCreateDll is null)
            {
                return nonPTCreateComponents;
            }

            var guiInstalledVersion = pTCreateGui.GetInstalledVersion();
            var dllInstalledVersion = pTCreateDll.GetInstalledVersion();

            if (info.SelectedPTCreateVersion == PTCreateVersion.GUI)
            {
                if (guiInstalledVersion is not null)
                {
                    nonPTCreateComponents.Add(pTCreateGui);
                }
                else if (dllInstalledVersion is not null)
                {
                    nonPTCreateComponents.Add(pTCreateDll);
                }
            }
            else
            {
                if (dllInstalledVersion is not null)
                {
                    nonPTCreateComponents.Add(pTCreateDll);
                }
                else if (guiInstalledVersion is not null)
                {
                    nonPTCreateComponents.Add(pTCreateGui);
                }
            }

            return nonPTCreateComponents;
        }

        public IEnumerable<ShouldDecorator<ILaunch>> InstalledSoftware { get; }
        public bool IsAnySoftwareInstalled => InstalledSoftware.Count() > 0;
        public PrinterModel PrinterModel => Info.Model;
        /// <summary>
        /// True while at least one entry is ticked; this decides whether LaunchAndCloseCommand can
        /// execute.
        /// </summary>
        public bool WillLaunch => InstalledSoftware.Any(s => s.Should);
        public InstallerPage? PreviousPage => PageNavigator.PeekPreviousPage;

        public void Close()
        {
            Trace.Info("Closing application from Finish page");
            ShutdownService.Shutdown();
        }

        /// <summary>
        /// Launches in list order; an exception from one launcher stops the rest.
        /// </summary>
        public void Launch()
        {
            foreach (ShouldDecorator<ILaunch> selected in InstalledSoftware)
            {
                if (selected.Should)
                    selected.Value.Launch();
            }
        }

        public void ReviewRegistration()
        {
            PageNavigator.PreviousPage();
        }

        /// <summary>
        /// The updaters and the SAIL registration service are kept off the list. Any title in
        /// neither list throws ArgumentOutOfRangeException.
        /// </summary>
        public static bool ShouldLaunch(SoftwareTitle title)
        {
            return title switch
            {
                // Don't launch:
                SoftwareTitle.VendorUpdater or
                    SoftwareTitle.SAILRegService or
                    SoftwareTitle.SyranexUpdater or
                    SoftwareTitle.Updater2Go or
                    SoftwareTitle.EvrivikUpdater => false,

                // Do launch:
                SoftwareTitle.PrintHub or
                   SoftwareTitle.Snap or
                   SoftwareTitle.PTCreateLab or
                   SoftwareTitle.PTCreateGo or
                   SoftwareTitle.SAIL or
                   SoftwareTitle.SCP or
                   SoftwareTitle.Syranex or
                   SoftwareTitle.Seagull or
                   SoftwareTitle.Evrivik => true,
                _ => throw new ArgumentOutOfRangeException(nameof(title), title, null)
            };
        }
    }
}
