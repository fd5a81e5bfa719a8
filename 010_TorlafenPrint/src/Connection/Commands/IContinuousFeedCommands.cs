/*
 * Declares a builder for the strip-size command, which takes a single byte of counts.
 */
using Torlafen.Print.PrinterDefinitions;
namespace Torlafen.Print.Connection.Commands
{
	internal interface IContinuousFeedCommands
	{
		IPrinterCommand StripSize(byte counts);
	}
}
