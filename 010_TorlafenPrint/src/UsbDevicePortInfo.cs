/*
 * Immutable record pairing a port name with a USB device instance identifier, shown in the
 * debugger through its ToString output.
 */
using System.Diagnostics;

namespace Torlafen.Print
{
    [DebuggerDisplay("{ToString()}")]
    public record UsbDevicePortInfo : IPortInfo
    {
        public UsbDevicePortInfo(string portName, string deviceInstanceId)
        {
            PortName = portName;
            DeviceInstanceId = deviceInstanceId;
        }

        public string DeviceInstanceId { get; }

        public string PortName { get; }
    }
}
