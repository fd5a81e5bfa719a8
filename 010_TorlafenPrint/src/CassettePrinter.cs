using Torlafen.Print.Connection;
using System.Diagnostics;

namespace Torlafen.Print
{
  internal class CassettePrinter : TorlafenPrinter
  {
    /// <summary>
    /// Create a new Cassette Printer connection.
    /// </summary>
    /// <param name="printerName"></param>
    /// <param name="connection"></param>
    /// <param name="traceSource"></param>
    internal CassettePrinter(string printerName, IPrinterConnection connection, TraceSource traceSource) : base(printerName, connection, traceSource)
    {
    }
  }
}
