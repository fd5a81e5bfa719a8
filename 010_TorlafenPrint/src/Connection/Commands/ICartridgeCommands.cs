/*
 * Builds cartridge maintenance commands without sending them. The parameter names give the units:
 * seconds for spit frequency and cap timeout, pages for wipe frequency, and spit counts for the
 * low thresholds.
 */
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Connection.Commands
{
    internal interface ICartridgeCommands
    {
        IPrinterCommand DyeLowValue(short numberOfSpits);
        IPrinterCommand MaintenanceSpitsFrequency(int secondFrequency);
        IPrinterCommand MaintenanceWipesFrequency(int pageFrequency);
        IPrinterCommand PenCapTimeout(int secondTimeout);
        IPrinterCommand PigmentLowValue(short numberOfSpits);
        IPrinterCommand SuppressAlignment(bool suppress);
    }
}
