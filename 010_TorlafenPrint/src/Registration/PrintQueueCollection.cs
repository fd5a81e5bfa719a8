/*
 * Wraps a sequence of print queues and finds the queue that belongs to a given USB device, or to a
 * network device name or IP address. The sequence is stored as given, so a lazy query is re-run on
 * every enumeration and lookup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Registration
{
    public class PrintQueueCollection : IEnumerable<PrintQueueInstance>
    {
        public PrintQueueCollection(IEnumerable<PrintQueueInstance> printQueues)
        {
            InnerList = printQueues;
        }

        private IEnumerable<PrintQueueInstance> InnerList { get; }

        public IEnumerator<PrintQueueInstance> GetEnumerator()
        {
            return InnerList.GetEnumerator();
        }

        public PrintQueueInstance GetMatchingPrintQueueInstance(UsbDeviceInstance usbDevice)
        {
            if (usbDevice == null)
            {
                return null;
            }

            // Only queues on USB ports are checked; the first whose device instance id the device
            // accepts wins, and no match gives null.
            return InnerList.Where(pq => pq.PortInfo is UsbDevicePortInfo)
                    .FirstOrDefault(pq => usbDevice.CompareDeviceInstanceId((pq.PortInfo as UsbDevicePortInfo).DeviceInstanceId));
        }
        public PrintQueueInstance MatchDeviceNameOrIp(string deviceName, System.Net.IPAddress ipAddress)
        {
            foreach (var pq in InnerList)
            {
                if (!(pq.PortInfo is TcpIpPortInfo tcpPort))
                {
                    continue;
                }

                // Static Equals is false when ipAddress is null, so the host-name check then
                // decides. Queues are tried in order, and the first match is returned.
                if (System.Net.IPAddress.TryParse(tcpPort.HostAddress, out var existingIp) && Equals(ipAddress, existingIp))
                {
                    return pq;
                }
                else if (Primitives.DnsHostname.TryParse(tcpPort.HostAddress, out var hostName) && hostName.MatchDeviceName(deviceName))
                {
                    return pq;
                }
            }
            return null;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return InnerList.GetEnumerator();
        }
    }
}
