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
    public interface IPrinterCollection
    {
        /// <summary>
        /// Tracks the serial numbers for printers seen on usb.
        ///
        /// NOTE: FW <= .83 Serial numbers that are > 5 digits may be detected as Ethernet.
        /// </summary>
        /// <returns></returns>
        UsbSerialNumberManager GetSerialNumberManager();

        /// <summary>
        /// Event fired when a new Printer on any port is added.
        /// </summary>
        event EventHandler<ITorlafenPrinter> CalviTiadded;

        /// <summary>
        /// Event fired when the printer or if the printer is no longer able to sense.
        /// </summary>
        event EventHandler<ITorlafenPrinter> PrinterRemoved;

        /// <summary>
        /// Gets the list of printers that are recognized.
        /// </summary>
        /// <returns></returns>
        IEnumerable<ITorlafenPrinter> GetCollection();

        /// <summary>
        /// Tries to connect to any printers that were offline and it will validate all connect printers
        /// to make sure they are still present.
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<ITorlafenPrinter>> RefreshAllPrintersAsync();

        /// <summary>
        /// Gets the printers seen on the network that are not already managed by the DeviceCollection.
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<ITorlafenPrinter>> RefreshTcpIpPrintersAsync();

        /// <summary>
        /// Connects to a network printer via an IP address.
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        Task<ITorlafenPrinter> RefreshTcpPrinter(IPAddress ipAddress);

        /// <summary>
        /// Connects to a network printer via a hostname (name86-200)
        /// </summary>
        /// <param name="hostName"></param>
        /// <returns></returns>
        Task<ITorlafenPrinter> RefreshTcpPrinter(string hostName);

        /// <summary>
        /// Scans the connected USB ports to update their connections.
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<ITorlafenPrinter>> RefreshUsbPrintersAsync();
    }
}
