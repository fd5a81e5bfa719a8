/*
 * Declares builders for commands that act as the printer's feed, pause and unload buttons.
 */
using Torlafen.Print.PrinterDefinitions;
namespace Torlafen.Print.Connection.Commands
{
	internal interface IVirtualButtonCommands
	{
		IPrinterCommand FeedButtonCommand();
		IPrinterCommand PauseButtonCommand();
		IPrinterCommand UnloadButtonCommand();
	}
}
