using Torlafen.Print.Modules;

namespace Torlafen.Print
{
    /// <summary>
    /// An LX500 with the RFID module.
    /// </summary>
    public interface IRX500Printer : ILX500Printer, IHaveInterfaceChip, IHaveRfid
    {
    }
}
