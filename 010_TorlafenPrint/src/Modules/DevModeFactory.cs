/*
 * Moves DEVMODE data between a PrinterSettings object and an IDevMode, which owns and frees the
 * handle taken from the settings.
 */
using System.Drawing.Printing;

namespace Torlafen.Print.Modules
{
    class DevModeFactory: IDevModeFactory
    {
        public IDevMode FromPrinterSettings(PrinterSettings settings)
        {
            return new DevMode(settings.GetHdevmode(settings.DefaultPageSettings), settings.PrinterName);
        }

        public bool ToPrinterSettings(PrinterSettings settings, IDevMode devMode)
        {
            // If writing the edits back fails, the settings are left untouched and false is
            // returned.
            if(!devMode.SecureEdits()) return false;
            settings.SetHdevmode(devMode.DevModeHandle);
            settings.DefaultPageSettings.SetHdevmode(devMode.DevModeHandle);
            return true;
        }
    }
}
