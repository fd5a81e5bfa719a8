using System.Diagnostics;
using Torlafen.Print.Connection;

namespace Torlafen.Print
{
    /// <summary>
    /// Builds a printer over a connection for a <see cref="PrinterRegistration{TPrinter}"/>.
    /// </summary>
    public delegate TPrinter PrinterConstructor<out TPrinter>(IConnectToDevice connection, PrintQueueInstance printQueue, TraceSource trace);
}
