namespace Torlafen.Installer
{
    /// <summary>
    /// Whether a firmware version is read from the printer itself or from its cassette autoloader.
    /// </summary>
    public enum DeviceLevel
    {
        Printer,
        Cassette,
    }
}
