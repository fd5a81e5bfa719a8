/*
 * Turns a print queue into a printer device. GetPrintQueueInstanceFromName finds the queue by
 * name, and GetConnectionFromPrintQueue picks a USB or TCP connection from the queue's port info.
 * CreatePrinterFromPrintQueue finds the device constructor registered for the queue's driver name
 * and passes that connection to it. The registry manager supplies both the queue list and the USB
 * device collection used for these lookups.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Optional;
using Optional.Async.Extensions;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Connections.TcpPrinter;
using Torlafen.Print.Primitives;
using Torlafen.Print.Printers;
using Torlafen.Print.Registration;
using Torlafen.Print.Registration.DeviceFactory;

namespace Torlafen.Print
{
    public static class Connect
    {
        /// <summary>
        /// Dispatches on the runtime type of PortInfo, and any other port type ends in
        /// ArgumentOutOfRangeException. Callers therefore get either a new connection or an
        /// exception, never null.
        /// </summary>
        public static IConnectToDevice GetConnectionFromPrintQueue(PrintQueueInstance printQueue, 
                                                                   UsbDeviceCollection usbDevices, ITrace trace)
        {
            if(printQueue.PortInfo is UsbDevicePortInfo usbInfo)   
            {
                var usbDevice = usbDevices.GetMatchingDeviceInstance(usbInfo.DeviceInstanceId);
                    
                return new UsbCalviTiapi(usbDevice, trace);
            }

            if(printQueue.PortInfo is TcpIpPortInfo tcpInfo)
            {
                var hostInfo = tcpInfo.HostAddress;   
                
                ITcpConnectionInfo info;
                // The IP literal test runs first, so a host that passes it never reaches the
                // hostname branch. A value that passes neither test ends in ArgumentException.
                if(TcpUtilities.IsIpAddress(hostInfo))
                {
                    var ip = IPAddress.Parse(hostInfo);
                    info = new SimpleIpConnectionInfo(ip, trace);
                }
                else if(TcpUtilities.IsValidDnsHostname(hostInfo))
                {
                    info = new CachedDnsConnectionInfo(new DnsHostname(hostInfo), trace);
                }
                else
                {
                    throw new ArgumentException("Cannot determine TCP Connection type from information provided. " +
                                                "Port info is not IP or DNs address.");
                }
                    
                return new TcpCalviTiaPI(info, trace);
            }

            throw new ArgumentOutOfRangeException("Print Queue was neither USB or TCP. " +
                                                  "Cannot create a connection.");
        }

        public static Task<Option<IDevice>> CreatePrinterFromPrintQueue(ConstructorRegistry constructors, 
                                                                        PrintQueueInstance printQueue, 
                                                                        RegistryManager manager, ITrace trace)
        {
            // The driver name selects one registered constructor. When none is found, the Option
            // stays empty and MapAsync skips the lambda, so no connection is built at all.
            var constructorOption = constructors.SingleWithAttribute(printQueue.DriverName);

            return constructorOption.MapAsync(registration =>
            {
                var connection = GetConnectionFromPrintQueue(printQueue, manager.GetUsbDeviceCollection(), trace);
                    
                return registration.ConstructDevice(connection, printQueue, trace.TraceSource);
            });
        }

        public static PrintQueueInstance GetPrintQueueInstanceFromName(string printQueueName, RegistryManager manager)
        {
            var printQueues = manager.GetPrintQueueCollection();
            // Queue names match case-insensitively under the invariant culture, and the first
            // match wins. With no match, FirstOrDefault returns the type's default value.
            return printQueues.FirstOrDefault(pq => string.Equals(pq.QueueName, printQueueName,
                                                                      StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
