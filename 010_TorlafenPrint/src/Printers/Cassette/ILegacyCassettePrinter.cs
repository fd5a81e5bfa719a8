using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Autoloader;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions.Cassette;

namespace Torlafen.Print
{
    /// <summary>
    /// The signature cassette printer with its forwarded autoloader.
    /// </summary>
    public interface ILegacyCassettePrinter:
        ITorlafenPrinter, IPrinterStateManager<CassettePrinterStatus, CassettePrinterByteCommand>,
        ICassettePrinter, IHaveCoreChip, IHaveFactoryDefaults
    {
    }
}
