/*
 * Pairs the old-style feed flag with the command that changes it.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Modules
{
	internal interface IFeedBehaviorDefinitions
	{
		bool EnableOldStyleFeed { get; }

		IPrinterCommand SetOldStyleFeedEnabled(bool enabled);
	}
}
