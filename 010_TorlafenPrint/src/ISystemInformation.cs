using Torlafen.Print.Registration;

namespace Torlafen.Print
{
    /// <summary>
    /// Provides collections of the system's COM ports, print queues and USB devices.
    /// </summary>
    public interface ISystemInformation
    {
        ComPortCollection GetComPortCollection();

        MyPrintQueueCollection GetPrintQueueCollection();

        UsbDeviceCollection GetUsbDeviceCollection();
    }
}
