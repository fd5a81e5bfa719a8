/*
 * Reports the cut count since the last reset and the lifetime total, and supplies the command that
 * resets the counter.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Modules
{
	internal interface ITrackCutCount
	{
		ushort CutsSinceLastReset { get; }
		uint TotalNumberOfCuts { get; }
		IPrinterCommand GetResetCutCounterCommand();
	}
}
