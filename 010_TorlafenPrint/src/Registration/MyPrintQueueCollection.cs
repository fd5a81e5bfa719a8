/*
 * Wraps a sequence of print queues, stored without copying, and finds the queue matching a USB
 * device or a network printer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Torlafen.Print.Primitives;

namespace Torlafen.Print.Registration
{
	public class MyPrintQueueCollection : IEnumerable<PrintQueueInstance>
	{
		public MyPrintQueueCollection(IEnumerable<PrintQueueInstance> printQueues)
		{
			InnerList = printQueues;
		}

		IEnumerable<PrintQueueInstance> InnerList { get; }

		public IEnumerator<PrintQueueInstance> GetEnumerator() => InnerList.GetEnumerator();

		public PrintQueueInstance GetMatchingPrintQueueInstance(UsbDeviceInstance usbDevice)
		{
			if(usbDevice == null)
				return null;

			// Returns null for a null device, and also when no USB-port queue's DeviceInstanceId
			// compares equal. Otherwise it returns the first match in sequence order.
			return InnerList.Where(pq => pq.PortInfo is UsbDevicePortInfo)
				.FirstOrDefault(pq => usbDevice.CompareDeviceInstanceId(((UsbDevicePortInfo)pq.PortInfo).DeviceInstanceId));
		}

		public PrintQueueInstance MatchDeviceNameOrIp(string deviceName, IPAddress ipAddress)
		{

			// The first TCP/IP queue that matches by IP or by hostname wins, and non-TCP queues
			// are skipped. A null ipAddress never equals a parsed address, so in that case only
			// hostnames can match.
			foreach(PrintQueueInstance newPrintQ in InnerList)
			{
				if(!(newPrintQ.PortInfo is TcpIpPortInfo tcpPort))
				{
					continue;
				}
				if(IPAddress.TryParse(tcpPort.HostAddress, out IPAddress portIp))
				{
					if(Equals(ipAddress, portIp))
					{
						return newPrintQ;
					}
				}
				if(DnsHostname.TryParse(tcpPort.HostAddress, out DnsHostname hostname))
				{
					if(hostname.MatchDeviceName(deviceName))
					{
						return newPrintQ;
					}
				}
			}

			return null;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => InnerList.GetEnumerator();
	}
}
