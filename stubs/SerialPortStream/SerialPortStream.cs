// Stub of the RJCP SerialPortStream package (not served): the members ComPortApi calls,
// handed on to System.IO.Ports.SerialPort of the framework. Replaces RJCP.IO.Ports.SerialPortStream.
using System;
using RJCP.IO.Ports.Serial;

namespace RJCP.IO.Ports
{
    public class SerialPortStream : IDisposable
    {
        private readonly System.IO.Ports.SerialPort port;

        public SerialPortStream(WinNativeSerial nativeSerial)
        {
            port = new System.IO.Ports.SerialPort(nativeSerial.PortName, nativeSerial.BaudRate);
            // A total write timeout of 0 means none, as the framework port's default.
            if (nativeSerial.Settings.WriteTotalTimeoutConstant > 0)
                port.WriteTimeout = nativeSerial.Settings.WriteTotalTimeoutConstant;
        }

        public string PortName => port.PortName;

        public bool IsOpen => !IsDisposed && port.IsOpen;

        public bool IsDisposed { get; private set; }

        public int BytesToRead => port.BytesToRead;

        public int WriteBufferSize => port.WriteBufferSize;

        public void OpenDirect() => port.Open();

        public int Read(byte[] buffer, int offset, int count) => port.Read(buffer, offset, count);

        public void Write(byte[] buffer, int offset, int count) => port.Write(buffer, offset, count);

        public void Close() => port.Close();

        public void Dispose()
        {
            port.Dispose();
            IsDisposed = true;
        }
    }
}
