/*
 * Tracer that prefixes each message with the printer's ToString text in square brackets, so that
 * log lines show which printer they came from.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Printers;

namespace Torlafen.Print
{
    internal class PrinterTracer : Tracer, ITrace
    {
        public PrinterTracer(TorlafenPrinter printer)
        {
            Printer = printer;
        }

        private TorlafenPrinter Printer { get; }

        protected override string GetMessageString(IMessage message)
        {

            return "[" + Printer.ToString() + "] " + base.GetMessageString(message);
        }
    }
}
