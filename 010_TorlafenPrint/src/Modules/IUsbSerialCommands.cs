/*
 * Declares the builder for the command that writes the USB serial number string.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Modules
{
	internal interface IUsbSerialCommands
	{
		IPrinterCommand SetUsbSerialNumber(string value);
	}
}
