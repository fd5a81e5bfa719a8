namespace Torlafen.Installer
{
    /// <summary>
    /// The vendor the installer is branded for, or that a printer model belongs to.
    /// </summary>
    public enum Vendor
    {
        Torlafen,
        Syranex,
        PrivateLabel,
        General,
        OverTheTop,
        Evrivik,
        Seagull,
    }
}
