namespace Torlafen.Installer.Implementations
{
    /// <summary>
    /// The plug-in call a driver package is sent through.
    /// </summary>
    public enum DriverInstallationMethod
    {
        Preload,
        Update,
    }
}
