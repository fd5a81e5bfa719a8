/*
 * Declares builders that enable horizontal scanning and set its skip count; IEdgeScanStatus
 * reports both values.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Modules
{
	internal interface IEdgeScanCommands
	{
		IPrinterCommand HorizontalScanEnabled(bool enabled);
		IPrinterCommand HorizontalScanSkipCount(int count);
	}
}
