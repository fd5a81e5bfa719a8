using Torlafen.Print.Connection;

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
