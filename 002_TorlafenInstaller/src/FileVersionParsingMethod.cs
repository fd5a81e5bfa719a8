namespace Torlafen.Installer
{
    /// <summary>
    /// How the version of an installed executable is read from its file version information.
    /// </summary>
    public enum FileVersionParsingMethod
    {
        RawFileVersion,
        ExplicitlyDefined,
        FileVersion,
        ProductVersion,
    }
}
