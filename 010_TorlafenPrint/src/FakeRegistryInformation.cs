/*
 * Supplies system information with no print queues, USB devices or COM ports. Every call returns a
 * new empty collection, so callers can run without enumerating real hardware.
 */
using System.Linq;
using Torlafen.Print.Registration;

namespace Torlafen.Print
{
    internal class FakeRegistryInformation : ISystemInformation
    {
        MyPrintQueueCollection ISystemInformation.GetPrintQueueCollection() => new MyPrintQueueCollection(Enumerable.Empty<PrintQueueInstance>());

        UsbDeviceCollection ISystemInformation.GetUsbDeviceCollection() => new UsbDeviceCollection(Enumerable.Empty<UsbDeviceInstance>());
        public ComPortCollection GetComPortCollection() => new ComPortCollection(Enumerable.Empty<ComPortInstance>());

    }
}
