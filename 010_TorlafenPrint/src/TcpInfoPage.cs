/*
 * Reads the printer's info page text into typed fields. Each value is found by its label, the MAC
 * and VID/PID strings are converted, and the network settings become a NetworkConfiguration. The
 * constructor is private, so instances come only from Parse. IPAddress.Parse throws on any address
 * text it cannot read.
 */
using System;
using System.Net;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print
{
    public class TcpInfoPage
    {
        private TcpInfoPage(PrinterDescription description, string hostName, MacAddress mac, string serialNumber, 
                            RegistryId vid, RegistryId pid, NetworkConfiguration networkConfiguration)
        {
            Description = description;
            HostName = hostName;
            Mac = mac;
            Pid = pid;
            SerialNumber = serialNumber;
            Vid = vid;
            NetworkConfiguration = networkConfiguration;
        }

        public PrinterDescription Description { get; }
        public string HostName { get; }
        public MacAddress Mac { get; }
        public NetworkConfiguration NetworkConfiguration { get; }
        public RegistryId Pid { get; }
        public string SerialNumber { get; }
        public RegistryId Vid { get; }

        internal static TcpInfoPage Parse(string infoString)
        {
            var desc = GetDataString("Description", infoString);
            var hostName = GetDataString("Hostname", infoString);
                        
            var mac = MacAddress.Parse(GetDataString("MAC", infoString));

            // The VID value is split on '/', and each part is trimmed and loses its first two
            // characters. For example, "0x1234 / 0x5678" gives 1234 and 5678.
            var ids = GetDataString("VID", infoString);
            var idStrings = ids.Split('/');
            var vid = RegistryId.FromString(idStrings[0].Trim().Substring(2));
            var pid = RegistryId.FromString(idStrings[1].Trim().Substring(2));

            var sNum = GetDataString("Serial Num", infoString);

            NetworkConfiguration netConfig;
            var staticIp = GetDataString("Static IP", infoString);
            // An absent or empty Static IP value selects the DHCP branch. There only the dynamic
            // address is kept, and the mask and gateway stay null.
            if(string.IsNullOrEmpty(staticIp))
            {
                var dynaIp = IPAddress.Parse(GetDataString("Dynamic IP", infoString));
                netConfig = new NetworkConfiguration(DhcpModes.DynamicIp, dynaIp, null, null);
            }
            else
            {
                var statIp = IPAddress.Parse(staticIp);
                var subMask = IPAddress.Parse(GetDataString("Subnet Mask", infoString));
                var gatewayIp = IPAddress.Parse(GetDataString("Gateway IP", infoString));
                netConfig = new NetworkConfiguration(DhcpModes.StaticIp, statIp, subMask, gatewayIp);
            }

            return new TcpInfoPage(new PrinterDescription(desc), hostName, mac, sNum, vid, pid, netConfig);
        }

        private static string GetDataString(string label, string infoString)
        {
            // The label is found by a plain substring search that takes the first hit. The value
            // starts after the next colon and ends before the next '<', then is trimmed. For
            // example, "MAC: 00:11:22:33:44:55<br>" yields 00:11:22:33:44:55.
            var index = infoString.IndexOf(label);
            if(index == -1) return null;

            index = infoString.IndexOf(":", index) + 1;
            var rightIndex = infoString.IndexOf("<", index);

            var length = rightIndex - index;

            var data = infoString.Substring(index, length);

            return data.Trim();
        }
    }
}
