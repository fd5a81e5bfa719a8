/*
 * Wraps one installable component for display, exposing its name, installed and release versions,
 * whether it is required, and whether it should be installed. ShouldInstall reads and writes the
 * component object itself, so the choice is shared with everything else holding that component. A
 * change raises both PropertyChanged and ShouldInstallChanged.
 */
using System;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;
using Torlafen.Installer.Application.ViewModel;

namespace Torlafen.Installer.Application.ViewModel
{
    public class EditComponentViewModel: ViewModelBase
    {
        public EditComponentViewModel(IInstallationInfo component, bool isRequired, ITrace trace)
        {
            Component = component;
            IsRequired = isRequired;
            Trace = trace;
            
            if (component is SoftwareInformation softwareInfo)
            {
                ComponentNameEnum = softwareInfo.Title;
            }
            else if(component is PrinterDriverInformation driverInfo)
            {
                ComponentNameEnum = driverInfo.Model;
            }

            // Read once at construction, so a later install does not update it. When nothing is
            // installed it holds null, and ReleaseVersion <= null is false, so IsUpToDate reports
            // false.
            InstalledVersion = Component.GetInstalledVersion()!;
        }

        public event EventHandler<bool>? ShouldInstallChanged;

        public ITrace Trace { get;  }
        public IInstallationInfo Component { get; }
        public Enum ComponentNameEnum { get; }
        public virtual bool IsUpToDate => ReleaseVersion <= InstalledVersion;
        public bool IsRequired { get; }

        public bool ShouldInstall
        {
            get => Component.ShouldInstall;
            set
            {
                if (ShouldInstall != value)
                {
                    Component.ShouldInstall = value;
                    OnPropertyChanged();
                    ShouldInstallChanged?.Invoke(this, Component.ShouldInstall);
                }
            }
        }

        public Version ReleaseVersion => Component.Version;
        public Version InstalledVersion { get; }
    }
}
