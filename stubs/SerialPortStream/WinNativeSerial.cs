// Stub of the RJCP SerialPortStream package (not served): the native serial settings that
// ComPortApi sets before opening a port. Replaces RJCP.IO.Ports.Serial.WinNativeSerial.
namespace RJCP.IO.Ports.Serial
{
    public class WinNativeSerial
    {
        public string PortName { get; set; }

        public int BaudRate { get; set; }

        public WinNativeSettings Settings { get; } = new WinNativeSettings();
    }

    /// <summary>
    /// Windows timeout settings, in milliseconds.
    /// </summary>
    public class WinNativeSettings
    {
        public int WriteTotalTimeoutConstant { get; set; }
    }
}
