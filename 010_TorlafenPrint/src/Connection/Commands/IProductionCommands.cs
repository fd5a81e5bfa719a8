/*
 * Builds parameterless production commands: the carrier and feed mechanism tests, and clearing
 * change counts.
 */
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Connection.Commands
{
    internal interface IProductionCommands
    {
        IPrinterCommand CarrierMechanismTestCommand();
        IPrinterCommand ClearChangeCountsCommand();
        IPrinterCommand FeedMechanismTestCommand();
    }
}
