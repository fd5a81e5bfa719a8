/*
 * Wraps a named printer command as a deferred action. The command is built from the stored factory
 * only when SendCommandAsync runs, then sent through the printer, and the outcome comes back as a
 * bool.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;
using System;
using System.Threading.Tasks;

namespace Torlafen.Print
{
    public class CalviTiaction
    {
        internal CalviTiaction(string name, TorlafenPrinter printer, Func<IPrinterCommand> getCommand, ITrace trace)
        {
            Name = name;
            Printer = printer;
            GetCommand = getCommand;
            Trace = trace;
        }

        public string Name { get; }

        TorlafenPrinter Printer { get; }

        Func<IPrinterCommand> GetCommand { get; }

        ITrace Trace { get; }

        public async Task<bool> SendCommandAsync()
        {
            // Building and sending both sit inside the try, so an exception from the factory or
            // from the send is logged as a warning and returned as false instead of propagating.
            try
            {
                Trace.Verbose("Getting command. [Name: " + Name + "]");
                var command = GetCommand();
                Trace.Info("Sending command. [Name: " + Name + "]");
                return await Printer.SendCommandAsync(command);
            }
            catch (Exception e)
            {
                Trace.Warning(ExceptionMessage.Handled(e, "Could not send command. [Name: " + Name + "]"));
                return false;
            }
        }
    }
}
