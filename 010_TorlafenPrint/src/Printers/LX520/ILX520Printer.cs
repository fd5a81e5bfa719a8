namespace Torlafen.Print
{
    /// <summary>
    /// The LX520: an LX500 under its own model id.
    /// </summary>
    public interface ILX520Printer : ILX500Printer
    {
    }
}
