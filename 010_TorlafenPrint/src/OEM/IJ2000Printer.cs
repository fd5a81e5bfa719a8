using Torlafen.Print.Modules;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// The J2000: an LX500 with interface chip access.
    /// </summary>
    public interface IJ2000Printer : ILX500Printer, IHaveInterfaceChip
    {
    }
}
