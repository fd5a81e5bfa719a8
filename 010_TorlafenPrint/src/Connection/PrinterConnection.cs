/*
 * Serializes all traffic to one printer across threads and processes through two named system
 * mutexes, Write and Read, keyed by printer name. Commands, streams and files pass through the
 * Write mutex to the connection strategy; ReceiveBytes reads under the Read mutex;
 * SendCommandWithResponse holds both while it sends and then polls for a reply of the expected
 * length. Non-forced sends first consult the parent printer, which must be attached once through
 * ConnectPrinter. Spooler sends go to WinSpool directly and take neither the mutexes nor the
 * printer checks.
 */
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Utilities;
using Torlafen.Common.Logging;
using System.Diagnostics;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Torlafen.Print.Connection
{
    public class PrinterConnection : IPrinterConnection
    {
        /// <summary>
        /// Appended to every mutex name; changing it stops coordination with any process still
        /// using the old value.
        /// </summary>
        private const string _libraryMutexGuid = "{ba1a2451-5632-4ca0-9ec6-ac0b03272985}"; // Library Guid
        private object StatusLock { get; } = new object();
        internal ITrace Trace { get; set; } = new NullTracer();
        internal PrinterConnection(string printerName, IConnectionStrategy connection)
        {
            PrinterName = printerName ?? throw new ArgumentNullException(nameof(printerName));
            ConnectionStrategy = connection ?? throw new ArgumentNullException(nameof(connection));
        }

        /// <summary>
        /// Only one call is allowed, and a second throws even for the same printer; until it is
        /// made, any non-forced send fails when it reads ParentPrinter.
        /// </summary>
        public void ConnectPrinter(ITorlafenPrinter printer)
        {
            if (ParentPrinter != null)
                throw new InvalidOperationException("Parent printer can only be set once.");

            ParentPrinter = printer ?? throw new ArgumentNullException(nameof(printer));
        }

        private bool CanSendCommands => ParentPrinter.CanSendCommands;

        public ITorlafenPrinter ParentPrinter { get; private set; }

        public IConnectionStrategy ConnectionStrategy { get; }

        private string PrinterName { get; }

        public void EnableTracing(System.Diagnostics.TraceSource source)
        {
            // Each call replaces the tracer, so only the last source passed is used.
            Trace = new PrinterTracer(PrinterName); // I would prefer this to be in an initializer, but our TraceSource property doesn't stay around.
            Trace.AssociateSource(source);
        }

        public bool ForceSendCommand(IPrinterCommand command) => SendTheCommand(command, true);


        public ReceiveResult ReceiveBytes(int numberOfBytes, ref byte[] bytesRead)
        {
            Trace.Verbose($"-- {nameof(ReceiveBytes)}({numberOfBytes}) --");

            // The short 50 ms wait makes a read that collides with another reader report Fail
            // quickly instead of blocking.
            using (var mutex = GetNamedMutexHandle(MutexMode.Read))
            {
                if (!WaitMutex(mutex, 50))
                {
                    Trace.Verbose("ReceiveBytes failed to get mutex");
                    return ReceiveResult.Fail;
                }
                try
                {
                    // Null from the strategy means the read failed and the connection was dropped,
                    // reported as Offline; an empty array still counts as Success.
                    bytesRead = ConnectionStrategy.ReadBytes(numberOfBytes);
                    if (bytesRead == null)
                    {
                        Trace.Verbose("Bytes could not be read.");
                        return ReceiveResult.Offline;
                    }

                    Trace.Verbose(DataMessage.FromBytes(bytesRead, "Bytes Received"));
                    return ReceiveResult.Success;
                }
                catch (ConnectionErrorException)
                {
                    Trace.Verbose("Bytes could not be read.");
                    return ReceiveResult.Offline;
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
        }

        public bool SendCommand(IPrinterCommand command) => SendTheCommand(command, false);

        public bool SendCommandWithResponse(IPrinterCommand command, IResponse response, int millisecondWait, bool forceSend)
        {
            Trace.Verbose($"-- {nameof(SendCommandWithResponse)}({command}, {response}, {millisecondWait}, {forceSend}) --");

            // Unless forced, a printer with any entry in ErrorList is refused before any mutex is
            // taken.
            if (!forceSend && ParentPrinter.ErrorList.Any())
            {
                Trace.Error("Cannot request a special status from a printer in an error condition.");
                return false;
            }

            if (!forceSend && !CanSendCommands)
            {
                Trace.Error("SendCommandWithResponse - Printer cannot send commands");
                return false;
            }

            // Write is always taken before Read when both are held, so two callers cannot each
            // hold one and wait forever for the other.
            using (var writeMutex = GetNamedMutexHandle(MutexMode.Write))
            {
                if (!WaitMutex(writeMutex, 300))
                {
                    Trace.Error("SendCommandWithResponse failed waiting for Write mutex");
                    return false;
                }

                try
                {
                using (var readMutex = GetNamedMutexHandle(MutexMode.Read))
                {
                    if (!WaitMutex(readMutex, 300))
                    {
                        Trace.Error("SendCommandWithResponse failed waiting for Read mutex");
                        return false;
                    }

                    try
                    {

                    // SendTheCommand and ReceiveBytes take the same named mutexes again; a Windows
                    // mutex is owned per thread and its owner may acquire it again, so these
                    // nested waits succeed at once.
                    if (!SendTheCommand(command, forceSend))
                    {
                        return false;
                    }

                    // Up to three reads, each preceded by the full wait: with millisecondWait 100,
                    // a reply that never arrives costs about 300 ms of sleeping before false is
                    // returned.
                    var attempts = 3;
                    byte[] bytesRead = null;

                    while (attempts-- > 0)
                    {
                        Thread.Sleep(millisecondWait);
                        try
                        {
                            // A reply shorter than ResponseLength is still a Success and goes to
                            // StoreData as is; only Fail and Offline lead to another attempt.
                            var result = ReceiveBytes(response.ResponseLength, ref bytesRead);

                            if (result == ReceiveResult.Success)
                            {
                                response.StoreData(bytesRead);
                                Trace.Verbose("Response get successful.");
                                return true;
                            }
                        }
                        catch (Exception anException)
                        {
                            Trace.Warning(ExceptionMessage.Handled(anException, "Exception reading bytes for command response. Ignoring."));
                        }
                    }
                    Trace.Error($"Response read failed. BytesRead: {bytesRead?.Length}");
                    return false;
                    }
                    finally
                    {
                        readMutex.ReleaseMutex();
                    }
                }
                }
                finally
                {
                    writeMutex.ReleaseMutex();
                }
            }
        }

        public bool SendFile(string path, bool forceSend)
        {
            // FileMode.Open throws for a missing file before any printer check, and the file is
            // closed once SendStream returns.
            using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return SendStream(stream, forceSend);
            }
        }

        /// <summary>
        /// Only CanSendCommands is checked here, not ErrorList; a false result after a failed write
        /// may follow a partial transfer.
        /// </summary>
        public bool SendStream(Stream stream, bool forceSend)
        {
            if (!forceSend && !CanSendCommands)
            {
                Trace.Error("Printer is unavailable. Cannot send commands.");
                return false;
            }

            using (var mutex = GetNamedMutexHandle(MutexMode.Write))
            {
                // A timeout returns false without writing anything.
                if (!WaitMutex(mutex, 300)) return false;
                try
                {
                    if (!ConnectionStrategy.WriteStream(stream))
                    {
                        // Even if the send failed, the data stream may have been partially written.
                        return false;
                    }
                }
                catch (Exception anException)
                {
                    Trace.Warning(ExceptionMessage.Handled(anException, $"Exception occurred while sending stream."));
                    return false;
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }

            return true;
        }

        /// <summary>
        /// Goes straight to the spooler by printer name, with no mutex and no CanSendCommands
        /// check, and the name need not match this connection's printer.
        /// </summary>
        public bool SendRawFileToSpooler(string printerName, string fileName, string documentNameInSpooler)
        {
            Trace.Info("SendRawFileToSpooler: " + printerName + ", " + fileName + ", " + documentNameInSpooler);
            bool isSuccessfully = WinSpool.SendRawFileToPrintQueue(printerName, fileName, documentNameInSpooler);

            if (isSuccessfully) Trace.Info("File sent successfully");
            else Trace.Error("SendRawFileToSpooler failed to send");

            return isSuccessfully;
        }
        /// <summary>
        /// pBytes must point to at least dwCount bytes of unmanaged memory that stay valid for the
        /// whole call.
        /// </summary>
        public bool SendRawBytesToSpooler(string printerName, IntPtr pBytes, int dwCount, string documentNameInSpooler)
        {
            Trace.Info($"SendRawBytesToSpooler: {printerName}, {dwCount} bytes total, {documentNameInSpooler}");
            bool isSuccessfully = WinSpool.SendRawBytesToPrintQueue(printerName, pBytes, dwCount, documentNameInSpooler);

            if (isSuccessfully) Trace.Info("Bytes sent successfully");
            else Trace.Error("SendRawBytesToSpooler failed to send");

            return isSuccessfully;
        }

        internal Mutex GetNamedMutexHandle(MutexMode mode)
        {
            // Example: printer "Label1" in Write mode gives "Label1 - Write - " followed by the
            // GUID; every process in the session opening that name shares one lock.
            string mutexName = $"{PrinterName} - {mode.ToString()} - {_libraryMutexGuid}";

            // Passing false means creating the handle does not take ownership, so callers must
            // wait on it first; each call opens a new handle that the caller's using block
            // disposes.
            return new Mutex(false, mutexName);
        }

        internal bool WaitMutex(Mutex mutex, int millisecondTimeout)
        {
            try
            {
                if (mutex.WaitOne(millisecondTimeout, false))
                {
                    return true;
                }
                Trace.Warning("Failed to get mutex.");
                return false;
            }
            catch (AbandonedMutexException anException)
            {
                // When the exception is thrown the mutex is already acquired by this thread, so it
                // counts as a successful wait.
                Trace.Warning(ExceptionMessage.Handled(anException, "Mutex was abandoned in another process. We have it now."));
                return true;
            }
        }
        private bool SendTheCommand(IPrinterCommand command, bool forceSend)
        {
            // A StubCommand whose Count is 2 is reported as sent without taking the mutex or
            // writing bytes, and WasSent is left unchanged.
            if (command is StubCommand stubCommand && stubCommand.Count == 2)
            {
                return true;
            }

            if (!forceSend && !CanSendCommands)
            {
                Trace.Warning("Printer is unavailable. Cannot send commands.");
                return false;
            }

            using (var mutex = GetNamedMutexHandle(MutexMode.Write))
            {
                if (!WaitMutex(mutex, 300))
                {
                    return false;
                }
                try
                {
                    // GetBytes is called inside the try, so an exception while building the bytes
                    // is logged and returns false like a write error.
                    var bytes = command.GetBytes();

                    Trace.Verbose(DataMessage.FromBytes(bytes, "Attempt to send bytes"));


                    if (!ConnectionStrategy.WriteBytes(bytes))
                    {
                        // Even if the send failed, the data stream may have been partially written.
                        return false;
                    }
                }
                catch (ConnectionErrorException anException)
                {
                    Trace.Warning(ExceptionMessage.Handled(anException, "Connection Strategy could not connect. Send Command failed."));
                    return false;
                }
                catch (Exception anException)
                {
                    Trace.Error(ExceptionMessage.Handled(anException, "Random exception occurred while sending command."));
                    return false;
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            // Reached only after a successful write with the mutex released; every failure path
            // leaves WasSent as it was.
            command.WasSent = true;
            return true;
        }
    }
}
