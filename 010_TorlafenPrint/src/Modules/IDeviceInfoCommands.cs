/*
 * Declares builders for resetting or setting factory defaults, and for writing the model number,
 * OEM byte and OEM cartridge value.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Modules
{
	internal interface IDeviceInfoCommands
	{
		IPrinterCommand ResetFactoryDefaultCommand();
		IPrinterCommand SetFactoryDefaultCommand();
		IPrinterCommand SystemModelOemCommand(byte modelNumber, byte OEM, short oemCartridge);
	}
}
