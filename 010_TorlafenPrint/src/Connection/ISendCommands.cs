/*
 * Sends a printer command synchronously, as a forced or a normal send, and returns success as a
 * bool.
 */
using Torlafen.Print.PrinterDefinitions;
namespace Torlafen.Print.Connection
{
	internal interface ISendCommands
	{
		bool ForceSendCommand(IPrinterCommand command);
		bool SendCommand(IPrinterCommand command);
	}
}
