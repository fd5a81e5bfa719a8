/*
 * Declares the read and write commands for the flash page; FlashPageManager holds both as
 * delegates.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Modules
{
	internal interface IFlashPageCommands
	{
		IPrinterCommand GetFlashPageData();
		IPrinterCommand SendFlashPageData(FlashPageDataBlock data);
	}
}
