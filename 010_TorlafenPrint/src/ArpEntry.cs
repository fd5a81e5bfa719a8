/*
 * Pairs an IP address with a MAC address and can resolve that IP to a host name through a reverse
 * DNS lookup with Dns.GetHostEntry.
 */
using System.Diagnostics;
using System.Net;

namespace Torlafen.Print
{
    [DebuggerDisplay("{" + nameof(IpAddress) + "}, {" + nameof(MacAddress) + "}")]
    public class ArpEntry
    {
        public ArpEntry(IPAddress ipAddress, MacAddress macAddress)
        {
            IpAddress = ipAddress;
            MacAddress = macAddress;
        }

        public IPAddress IpAddress { get; }
        public MacAddress MacAddress { get; }

        public string GetHostName()
        {
            var entry = Dns.GetHostEntry(IpAddress);
            return entry?.HostName;
        }
    }
}
