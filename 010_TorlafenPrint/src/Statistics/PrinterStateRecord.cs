/*
 * Snapshot of a printer's total print count and the time it was taken; subtracting an earlier
 * snapshot gives the pages and time between them.
 */
using System;

namespace Torlafen.Print.Statistics
{
    public class PrinterStateRecord
    {
        public PrinterStateRecord(ITorlafenPrinter printer) : this(printer.DeviceInfo.TotalPrints, DateTime.Now)
        {
        }

        public PrinterStateRecord() : this(0, DateTime.Now)
        {
        }

        private PrinterStateRecord(int prints, DateTime timestamp)
        {
            Prints = prints;
            TimeStamp = timestamp;
        }

        public int Prints { get; }

        public DateTime TimeStamp { get; }

        public virtual PrintJobDelta GetDelta(PrinterStateRecord previousData)
        {
            TimeSpan delta = TimeSpan.Zero;
            // Time and prints never go negative: an earlier or equal timestamp gives zero time,
            // and prints going from 40 to 52 gives 12.
            if (TimeStamp > previousData.TimeStamp)
            {
                delta = TimeStamp - previousData.TimeStamp;
            }
            return new PrintJobDelta(Math.Max(Prints - previousData.Prints, 0), delta);
        }
    }
}
