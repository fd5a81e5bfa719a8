/*
 * Implements ISendCommands without sending anything. Both methods ignore the command, null
 * included, and report success.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Mock
{
    internal class FakePrinterConnection : ISendCommands
    {
        public bool ForceSendCommand(IPrinterCommand command)
        {
            return true;
        }

        public bool SendCommand(IPrinterCommand command)
        {
            return true;
        }
    }
}
