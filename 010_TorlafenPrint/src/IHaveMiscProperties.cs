using Torlafen.Print.Printers;

namespace Torlafen.Print
{
    /// <summary>
	/// The following are printers properties that do not have an interface.
	/// </summary>
    public interface IHaveMiscProperties : IInteractDevice
    {
        IPrinterProperties MiscProperties { get; }
    }
}
