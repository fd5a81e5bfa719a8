/*
 * Builds the command that turns loop creation on or off; ILoopUnwinderStatus reports the result.
 */
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Connection.Commands
{
    internal interface ILoopUnwinderCommands
    {
        IPrinterCommand SetEnableLoopCreation(bool enabled);
    }
}
