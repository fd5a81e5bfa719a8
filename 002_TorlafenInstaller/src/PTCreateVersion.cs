namespace Torlafen.Installer
{
    /// <summary>
    /// The PTCreate variant chosen for installation.
    /// </summary>
    public enum PTCreateVersion
    {
        GUI,
        Pro,
    }
}
