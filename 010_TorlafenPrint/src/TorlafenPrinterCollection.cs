/*
 * Wraps a synchronized printer list and enumerates it either whole or, when OnlineOnly is set,
 * without printers whose state is Offline. RefreshList merges a new set of printers through
 * CopyChanges. UpdateStatus asks every listed printer to refresh itself.
 */
using System.Collections;
using Torlafen.Common.Collections;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Common.Logging;

namespace Torlafen.Print
{
  /// <summary>
  /// Collection used by the static Torlafen WorkingPrinters methods. 
  /// </summary>
  public class TorlafenPrinterCollection : IEnumerable<ITorlafenPrinter>
  {
    public TorlafenPrinterCollection(TorlafenPrinterCollection printers)
    {
      InternalPrinterList = new SynchronizedList<ITorlafenPrinter>();
      // The copy starts empty and takes the source collection's printers through CopyChanges, so
      // the two do not share a list.
      InternalPrinterList.CopyChanges(printers);
      Trace = new Tracer();
    }

    public TorlafenPrinterCollection(IEnumerable<ITorlafenPrinter> printers) : this(new SynchronizedList<ITorlafenPrinter>(printers), new Tracer())
    {
    }

    internal TorlafenPrinterCollection(SynchronizedList<ITorlafenPrinter> printers, ITrace trace)
    {
      InternalPrinterList = printers;
      Trace = trace;
    }

    private ITrace Trace { get; }

    public bool OnlineOnly { get; set; } = false;

    public void UpdateStatus()
    {
      Trace.Verbose("-- UpdateStatus() --");

      // This iterates the full list, including offline printers, whatever OnlineOnly says.
      foreach (ITorlafenPrinter printer in InternalPrinterList)
      {
        printer.UpdateStatus();
      }
    }

    public void RefreshList(IEnumerable<ITorlafenPrinter> printers)
    {
      Trace.Verbose("-- RefreshList() --");

      InternalPrinterList.CopyChanges(printers);
    }

    private SynchronizedList<ITorlafenPrinter> InternalPrinterList { get; set; }

    private IEnumerable<ITorlafenPrinter> Printers
    {
      get
      {
        if (InternalPrinterList == null)
          throw new System.ObjectDisposedException("Can't access Printers after disposing.");

        IEnumerable<ITorlafenPrinter> list = InternalPrinterList;
        if (OnlineOnly)
        {
          // The query is deferred, so each printer's CurrentState is checked during enumeration
          // rather than when the enumerator is created.
          list = from printer in InternalPrinterList
                 where printer.CurrentState != SystemStatus.Offline
                 select printer;
        }
        return list;
      }

    }

    public IEnumerator<ITorlafenPrinter> GetEnumerator()
    {
      return Printers.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return Printers.GetEnumerator();
    }
  }
}
