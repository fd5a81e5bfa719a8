/*
 * Wraps a printer-specific cut tracker as the public ICutCounter. Counts are read from the tracker
 * and converted to int, and a reset is built by the tracker but sent through the shared printer.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Printers;
using System;
using System.Threading.Tasks;

namespace Torlafen.Print.Modules
{
    public class CutCounter : ICutCounter
    {
        internal CutCounter(ITrackCutCount printerCutCounter, TorlafenPrinter printer)
        {
            PrinterCutCounter = printerCutCounter;
            Printer= printer;
        }

        /// <summary>
        /// Convert.ToInt32 throws OverflowException if the tracked value falls outside the int
        /// range.
        /// </summary>
        public int CutsSinceLastReset => Convert.ToInt32(PrinterCutCounter.CutsSinceLastReset);

        public int TotalNumberOfCuts => Convert.ToInt32(PrinterCutCounter.TotalNumberOfCuts);

        private TorlafenPrinter Printer { get; }

        private ITrackCutCount PrinterCutCounter { get; }

        public async Task<bool> ResetCutCounterAsync()
        {
            var command = PrinterCutCounter.GetResetCutCounterCommand();
            // Returns the printer's send result, so false means the reset command did not go
            // through.
            return await Printer.SendCommandAsync(command).ConfigureAwait(false);
        }
    }
}
