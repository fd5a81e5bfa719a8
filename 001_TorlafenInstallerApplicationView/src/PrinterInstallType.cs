namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// How the printer is connected to this computer.
    /// </summary>
    public enum PrinterInstallType
    {
        Usb,
        Network,
    }
}
