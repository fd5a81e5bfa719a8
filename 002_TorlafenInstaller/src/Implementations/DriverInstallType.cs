namespace Torlafen.Installer.Implementations
{
    /// <summary>
    /// PreInstall when the printer was never plugged in, Upgrade when it is or was.
    /// </summary>
    public enum DriverInstallType
    {
        PreInstall,
        Upgrade,
    }
}
