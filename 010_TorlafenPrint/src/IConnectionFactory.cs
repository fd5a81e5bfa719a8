/*
 * Lets connection creation for a print queue be swapped, as the fake factory does.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;

namespace Torlafen.Print
{
    internal interface IConnectionFactory
    {
        IConnectToDevice CreateBytesConnectionStrategy(PrintQueueInstance systemPrinter, ITrace trace);
    }
}
