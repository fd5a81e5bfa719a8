namespace Torlafen.Installer.Manifest
{
    /// <summary>
    /// Which version of a manifest entry the installer works with.
    /// </summary>
    public enum VersionPriority
    {
        Release,
    }
}
