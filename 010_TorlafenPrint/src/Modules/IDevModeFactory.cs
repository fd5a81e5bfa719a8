/*
 * Creates IDevMode objects from printer settings and writes them back.
 */
using System.Drawing.Printing;

namespace Torlafen.Print.Modules
{
    public interface IDevModeFactory
    {
        bool ToPrinterSettings(PrinterSettings settings, IDevMode devMode);

        IDevMode FromPrinterSettings(PrinterSettings settings);
    }
}
