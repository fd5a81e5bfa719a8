/*
 * Describes a COM port backed by a USB device. Its class URI is the device identifier, and its
 * instance URI is the USB serial number.
 */
namespace Torlafen.Print
{
    public record UsbComPort(string PortName, UsbDeviceInstance UsbDevice) : ComPortInstance(PortName, UsbDevice.ToString())
    {
        public override string ClassUri => this.UsbDevice.Identifier.ToString();

        public override string InstanceUri => this.UsbDevice.UsbSerialNumber;

        public override string ToString()
        {
            return "USB Serial Port: " + this.PortName;
        }
    }
}
