/*
 * Declares the builder for the command that turns loop creation on or off.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Common.Logging;

namespace Torlafen.Print.Modules
{
	internal interface ILoopUnwinderCommands
	{
		IPrinterCommand SetEnableLoopCreation(bool enabled);
	}
}
