namespace Torlafen.Print.Modules
{
    /// <summary>
    /// Print quality setting of the driver, written as a byte into the private DEVMODE.
    /// </summary>
    public enum Quality
    {
        HighSpeed,
    }
}
