namespace Torlafen.Installer.Win32Objects
{
    /// <summary>
    /// Values of the Protocol property of Win32_TCPIPPrinterPort.
    /// </summary>
    public enum PrintingProtocols
    {
    }
}
