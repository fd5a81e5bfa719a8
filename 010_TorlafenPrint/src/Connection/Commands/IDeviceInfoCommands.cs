/*
 * Builds commands that read or write flash page data, set or reset factory defaults, and set the
 * model number, OEM and OEM cartridge.
 */
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Connection.Commands
{
    internal interface IDeviceInfoCommands
    {
        IPrinterCommand GetFlashPageData();
        IPrinterCommand ResetFactoryDefaultCommand();
        IPrinterCommand SetFactoryDefaultCommand();
        IPrinterCommand SendFlashPageData( FlashPageDataBlock data );
        IPrinterCommand SystemModelOemCommand(byte modelNumber, byte OEM, short oemCartridge);
    }
}
