/*
 * Wraps a USB printer handle as a FileStream for raw byte I/O. The constructor looks up the
 * printer's USB serial number through Registry and rejects serials that are not all digits;
 * Connect then opens the stream from the vendor id, product id and serial. Reads and writes
 * reconnect on demand when no stream is held, and any failure during I/O closes the stream so the
 * next call starts with a fresh connection.
 */
using Torlafen.Print.Utilities;
using System.Threading;
using System;
using System.IO;
using System.Linq;

namespace Torlafen.Print.Connection
{
    internal class UsbConnectionStrategy : IConnectionStrategy
    {
        /// <summary>
        /// Property initializers run before the constructor body, so the serial lookup always uses
        /// this default; assigning Registry later does not change UsbSerialNumber.
        /// </summary>
        internal ISystemInformation Registry { get; set; } = new RegistryInformation();
        public UsbConnectionStrategy(string printerName, RegistryId vid, RegistryId pid)
        {
            PrinterName = printerName ?? throw new ArgumentNullException(nameof(printerName));

            Vid = vid;
            Pid = pid;
            try
            {
                UsbSerialNumber = Registry.GetUsbSerialNumberFromPrinterName(printerName, vid, pid);
            }
            catch (UsbSerialException)
            {
                throw;
            }
            // Example: "00123" passes, while "0A123" throws JunkSerialNumberException.
            if (UsbSerialNumber.Any(a => !char.IsDigit(a)))
                throw new JunkSerialNumberException();
        }

        /// <summary>
        /// State is tracked only by whether a stream is held; a stream that has gone bad still
        /// counts as connected until an I/O call fails and closes it.
        /// </summary>
        public bool IsConnected => UsbPrintStream != null;

        public RegistryId Pid { get; }
        public string PrinterName { get; }
        public string UsbSerialNumber { get; }
        public RegistryId Vid { get; }
        protected FileStream UsbPrintStream { get; set; }

        public void CloseConnection()
        {
            if (UsbPrintStream == null)
                return;

            try
            {
                UsbPrintStream.Close();
            }
            catch (UnauthorizedAccessException)
            {
                // Ignore this, since we're only trying to squelch mysterious and unavoidable exceptions.
            }
            catch (IOException)
            {
                // Ignore this, since we're only trying to squelch mysterious and unavoidable exceptions.
            }

            // Cleared even when Close threw, so IsConnected turns false and the next read or write
            // reconnects.
            UsbPrintStream = null;
        }

        public void Connect()
        {
            if (IsConnected)
                return;

            UsbPrintStream = USB.GetPrinterConnection(Vid.StringValue, Pid.StringValue, UsbSerialNumber);
        }

        public byte[] ReadBytes(int numberBytesToRead)
        {
            if (!IsConnected && !Reconnect())
            {
                return null;
            }

            try
            {
                var bytesRead = new byte[numberBytesToRead];

                // Read may return fewer bytes than requested; the array is trimmed to the count
                // read, so asking for 64 and getting 10 returns 10 bytes, and 0 gives an empty
                // array rather than null, which is kept for failure.
                var totalBytesRead = UsbPrintStream.Read(bytesRead, 0, numberBytesToRead);
                Array.Resize(ref bytesRead, totalBytesRead);
                return bytesRead;
            }
            catch (Exception)
            {
                // There was an error attempting to read bytes: Close the connection and return null.
                CloseConnection();
                return null;
            }
        }

        /// <summary>
        /// Always drops the current stream before opening a new one, and reports whether the new
        /// stream was obtained.
        /// </summary>
        public bool Reconnect()
        {
            CloseConnection();
            Connect();
            return IsConnected;
        }

        public bool WriteBytes(byte[] bytes)
        {
            if (!IsConnected && !Reconnect())
            {
                return false;
            }
            try
            {
                UsbPrintStream.Write(bytes, 0, bytes.Length);
                UsbPrintStream.Flush();
                // Every successful write holds the calling thread for 50 ms after flushing, so
                // consecutive writes are spaced at least that far apart.
                Thread.Sleep(50);
            }
            catch (Exception)
            {
                // There was an error attempting to write bytes: Close Connection and return false.
                CloseConnection();
                return false;
            }
            return true;
        }

        public bool WriteStream(Stream stream)
        {
            if (!IsConnected && !Reconnect())
            {
                return false;
            }
            try
            {
                // Copies from the stream's current position to its end; the caller's stream is
                // neither rewound nor disposed.
                stream.CopyTo(UsbPrintStream);
                UsbPrintStream.Flush();
                Thread.Sleep(50);
            }
            catch (Exception)
            {
                // There was an error attempting to write bytes: Close Connection and return false.
                CloseConnection();
                return false;
            }
            return true;
        }
    }
}
