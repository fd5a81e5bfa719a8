/*
 * Declares builders for cartridge maintenance commands: spit frequency in half seconds, wipe
 * frequency in pages, pen cap timeout in seconds, and alignment suppression.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Modules
{
    internal interface ICartridgeCommands
    {
        IPrinterCommand MaintenanceSpitsFrequency(byte halfSecondFrequency);
		IPrinterCommand MaintenanceWipesFrequency(int pageFrequency);

		IPrinterCommand PenCapTimeout(int secondTimeout);

		IPrinterCommand SuppressAlignment(bool suppress);
    }
}
