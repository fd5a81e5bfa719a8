/*
 * Reports the USB serial number string, the value IUsbSerialCommands sets.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Modules
{
	internal interface IUsbSerialStatus
	{
		string UsbSerialNumber { get; }
	}
}
