/*
 * Captures a printer's total print count and spit usage together with the local time. The
 * parameterless constructor yields a zeroed record stamped with the current time.
 */
using System;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Statistics
{
  internal class PrinterRecord
  {
    public PrinterRecord(IHavePrintHead printer)
    {
      TimeStamp = DateTime.Now;
      Prints = printer.DeviceInfo.TotalPrints;
      SpitsUsed = printer.PrintHead.SpitsUsed;
    }

    internal PrinterRecord()
    {
      Prints = 0;
      SpitsUsed = new SpitsObject(0, 0, 0);
      TimeStamp = DateTime.Now;
    }

    public int Prints { get; set; }

    public SpitsObject SpitsUsed { get; set; }

    public DateTime TimeStamp { get; set; }
  }
}
