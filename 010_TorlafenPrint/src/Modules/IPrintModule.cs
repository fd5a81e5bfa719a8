using System.Drawing.Printing;

namespace Torlafen.Print.Modules
{
    public interface IPrintModule
    {
        /// <summary>
        /// Writes the driver's private DEVMODE values into the printer settings.
        /// </summary>
        void SetPrivateSettings(PrinterSettings settings, PrivateDevModeValues values);
    }
}
