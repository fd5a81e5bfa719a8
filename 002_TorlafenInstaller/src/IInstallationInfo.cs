using System;

namespace Torlafen.Installer
{
    /// <summary>
    /// A component the installer can install: its manifest version, the installed version (null
    /// when absent) and whether it is chosen for installation.
    /// </summary>
    public interface IInstallationInfo
    {
        bool ShouldInstall { get; set; }

        Version Version { get; }

        Version GetInstalledVersion();
    }
}
