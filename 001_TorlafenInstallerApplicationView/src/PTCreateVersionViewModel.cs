/*
 * Shows the two PTCreate titles as one component: the GUI title (PTCreateGo) and the DLL title
 * (PTCreateLab, the Pro version). Only the variant in SelectedVersion is marked for install; the
 * other is kept off, and changing the version moves the install choice over to the new variant. The
 * flow shows this view model again as the PTCreateLicense page, where the version is picked.
 */
using System;
using Torlafen.Common.Logging;

namespace Torlafen.Installer.Application.ViewModel
{
    public class PTCreateVersionViewModel : EditComponentViewModel
    {
        public PTCreateVersionViewModel(SoftwareInformation gui, SoftwareInformation dll, IPrinterInstallationInfo info, INavigatePages pages, ITrace trace)
            : this(new PTCreatePair(gui, dll, info), info, pages, trace)
        {
        }

        private PTCreateVersionViewModel(PTCreatePair pair, IPrinterInstallationInfo info, INavigatePages pages, ITrace trace)
            : base(pair, false, trace)
        {
            Pair = pair;
            Info = info;
            PageNavigator = pages;
        }

        public IPrinterInstallationInfo Info { get; }
        public INavigatePages PageNavigator { get; }

        /// <summary>
        /// Up to date when either variant is installed at its release version.
        /// </summary>
        public override bool IsUpToDate => Pair.Gui.Version <= Pair.Gui.GetInstalledVersion() || Pair.Dll.Version <= Pair.Dll.GetInstalledVersion();

        public PTCreateVersion SelectedVersion
        {
            get => Info.SelectedPTCreateVersion;
            set
            {
                if (Equals(value, Info.SelectedPTCreateVersion))
                {
                    return;
                }

                var shouldInstall = ShouldInstall;
                Info.SelectedPTCreateVersion = value;
                Pair.Select(shouldInstall);
                Trace.Info($"PTCreate version selected. [Version: {value}]");
                OnPropertyChanged();
            }
        }

        private PTCreatePair Pair { get; }

        /// <summary>
        /// The pair as one component: it reads and writes the selected variant.
        /// </summary>
        private class PTCreatePair : IInstallationInfo
        {
            public PTCreatePair(SoftwareInformation gui, SoftwareInformation dll, IPrinterInstallationInfo info)
            {
                Gui = gui;
                Dll = dll;
                Info = info;
                Select(Selected.ShouldInstall);
            }

            public SoftwareInformation Dll { get; }
            public SoftwareInformation Gui { get; }

            public bool ShouldInstall
            {
                get => Selected.ShouldInstall;
                set => Selected.ShouldInstall = value;
            }

            public Version Version => Selected.Version;

            private IPrinterInstallationInfo Info { get; }
            private SoftwareInformation Selected => Info.SelectedPTCreateVersion == PTCreateVersion.GUI ? Gui : Dll;
            private SoftwareInformation Unselected => Info.SelectedPTCreateVersion == PTCreateVersion.GUI ? Dll : Gui;

            public Version GetInstalledVersion() => Selected.GetInstalledVersion();

            public void Select(bool shouldInstall)
            {
                Unselected.ShouldInstall = false;
                Selected.ShouldInstall = shouldInstall;
            }
        }
    }
}
