using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.PrinterDefinitions.LX500;

namespace Torlafen.Print.Printers.LX520
{
    /// <summary>
    /// The LX520 printer model class.
    /// </summary>
    public class LX520Printer : LX500Printer, ILX520Printer
    {
        /// <inheritdoc />
        public LX520Printer(StatusContractLX500 contract, IManagedInterface<LX500Status, LX500ByteCommand> deviceInterface, PrintQueueMonitor printQueue, ITrace trace) : base(contract, deviceInterface, printQueue, trace)
        {
        }
    }  
}
