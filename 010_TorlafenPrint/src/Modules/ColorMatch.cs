namespace Torlafen.Print.Modules
{
    /// <summary>
    /// Colour matching setting of the driver, written as a byte into the private DEVMODE.
    /// </summary>
    public enum ColorMatch
    {
        ICC_Auto,
    }
}
