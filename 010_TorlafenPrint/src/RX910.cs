/*
 * Declares a printer type that adds nothing to LX910; its constructor passes the name, connection
 * and trace source to the base.
 */
using System.Diagnostics;
using Torlafen.Common.Exceptions;
using Torlafen.Common.Extensions;
using Torlafen.Print.Connection;
using Torlafen.Print.Utilities;
using Torlafen.Sys.Cutter;
using Torlafen.Sys.Status;

namespace Torlafen.Print
{
  internal class RX910 : LX910
  {
    internal RX910(string printerName, IPrinterConnection connection, TraceSource traceSource) : base(printerName, connection, traceSource)
    {
    }
  }
}
