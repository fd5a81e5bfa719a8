using Torlafen.Print.Connection;
using Torlafen.Print.Printers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Torlafen.Print
{
    /// <summary>
    /// A container class to enumerate, track, add/remove printers.
    /// </summary>
    public interface IDeviceCollection : IDisposable
    {
        /// <summary>
        /// Event fired when a new Printer on any port is added.
        /// </summary>
        event EventHandler<IDevice> DeviceAdded;

        /// <summary>
        /// Event fired when the printer or if the printer is no longer able to sense.
        /// </summary>
        event EventHandler<IDevice> DeviceRemoved;

        /// <summary>
        /// Gets the list of all device
        /// </summary>
        /// <returns></returns>
        IEnumerable<IDevice> GetDeviceCollection();
        
        /// <summary>
        /// Gets the USB Serial Number manager
        /// </summary>
        /// <returns></returns>
        UsbSerialNumberManager GetSerialNumberManager();

        /// <summary>
        /// Tries to connect to any printers that were offline and it will validate all connect printers
        /// to make sure they are still present.
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<IDevice>> RefreshAllDevicesAsync();

        /// <summary>
        /// Connects to a device based off the connection type.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        Task<IDevice> RefreshSingleDevice(IConnectToDevice connection);
      
        /// <summary>
        /// Connects to a network printer via a hostname (name86-200)
        /// </summary>
        /// <param name="hostName"></param>
        /// <returns></returns>
        Task<IDevice> RefreshTcpDevice(string hostName);

        /// <summary>
        /// Connects to a network printer via an IP address.
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        Task<IDevice> RefreshTcpDevice(IPAddress ipAddress);

        /// <summary>
        /// Checks available printers (may require opening new connections).  Note this ONLY sets TCP connected printers as online.
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<IDevice>> RefreshTcpIpDevicesAsync();

        /// <summary>
        /// Checks available printers (may require opening new connections).  Note this ONLY sets USB connected printers as online.
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<IDevice>> RefreshUsbDevicesAsync();
    }
}
