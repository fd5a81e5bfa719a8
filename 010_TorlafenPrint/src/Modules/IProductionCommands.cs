/*
 * Declares builders for carrier and feed mechanism tests and for clearing change counts.
 */
using Torlafen.Print.Connection;

namespace Torlafen.Print.Modules
{
	internal interface IProductionCommands
	{
		IPrinterCommand CarrierMechanismTestCommand();
		IPrinterCommand ClearChangeCountsCommand();
		IPrinterCommand FeedMechanismTestCommand();
	}
}
