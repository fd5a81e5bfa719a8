/*
 * Immutable description of a printer network setup: DHCP mode plus an IP address, subnet mask and
 * gateway, any of which may be null. The Get* methods never change this instance; each returns a
 * new one with the mode switched and the addresses either kept or replaced. Equality and hashing
 * cover all four values, so two separately built configurations with the same contents compare
 * equal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;

namespace Torlafen.Print.Modules
{
    [DebuggerDisplay("{ToString()}")]
    public class NetworkConfiguration
    {
        internal NetworkConfiguration(DhcpModes dhcpMode,
                                      // ReSharper disable once SuggestBaseTypeForParameter
                                      IPAddress ipAddress,
                                      IPAddress staticSubnetMask,
                                      IPAddress staticGatewayIP)
        {
            DhcpMode = dhcpMode;
            IpAddress = ipAddress;
            StaticSubnetMask = staticSubnetMask;
            StaticGatewayIP = staticGatewayIP;
        }

        public DhcpModes DhcpMode { get; }

        public IPAddress IpAddress { get; }

        public IPAddress StaticGatewayIP { get; }

        public IPAddress StaticSubnetMask { get; }

        /// <summary>
        /// EqualityComparer handles null addresses, so two configurations with null gateways are
        /// equal. Any object that is not a NetworkConfiguration, null included, gives false.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            var config = obj as NetworkConfiguration;
            return config != null      &&
                   DhcpMode == config.DhcpMode &&
                   EqualityComparer<IPAddress>.Default.Equals(StaticGatewayIP, config.StaticGatewayIP) &&
                   EqualityComparer<IPAddress>.Default.Equals(IpAddress,       config.IpAddress)           &&
                   EqualityComparer<IPAddress>.Default.Equals(StaticSubnetMask, config.StaticSubnetMask);
        }

        /// <summary>
        /// Combines the same four values that Equals compares, in a fixed order, so equal
        /// configurations always produce the same hash.
        /// </summary>
        public override Int32 GetHashCode()
        {
            var num = 1129546271;
            num = num * -1521134295 + DhcpMode.GetHashCode();
            num = num * -1521134295 + EqualityComparer<IPAddress>.Default.GetHashCode(StaticGatewayIP);
            num = num * -1521134295 + EqualityComparer<IPAddress>.Default.GetHashCode(IpAddress);
            num = num * -1521134295 + EqualityComparer<IPAddress>.Default.GetHashCode(StaticSubnetMask);
            return num;
        }

        /// <summary>
        /// Addresses appear only for StaticIp. A dynamic or disabled configuration prints just its
        /// mode, even when it still carries addresses.
        /// </summary>
        public override String ToString()
        {
            var config = DhcpMode == DhcpModes.StaticIp
                             ? $"{DhcpMode} => [IP: {IpAddress}] [Subnet: {StaticSubnetMask}] [Gateway: {StaticGatewayIP}]"
                             : $"{DhcpMode}";
            return config;
        }

        /// <summary>
        /// Keeps the stored addresses, so switching back to static later can reuse them.
        /// </summary>
        public NetworkConfiguration
            GetDisabledConfig() => new NetworkConfiguration(DhcpModes.Disabled, IpAddress, StaticSubnetMask, StaticGatewayIP);

        public NetworkConfiguration GetDynamicConfig()
            => new NetworkConfiguration(DhcpModes.DynamicIp, IpAddress, StaticSubnetMask, StaticGatewayIP);

        /// <summary>
        /// The overloads chain: GetStaticConfig(ip) becomes GetStaticConfig(ip, StaticSubnetMask),
        /// which becomes GetStaticConfig(ip, StaticSubnetMask, StaticGatewayIP). Any argument left
        /// out keeps this instance's value.
        /// </summary>
        public NetworkConfiguration GetStaticConfig(IPAddress staticIP)
            => GetStaticConfig(staticIP, StaticSubnetMask);

        public NetworkConfiguration GetStaticConfig(IPAddress staticIP, IPAddress staticSubnetMask)
            => GetStaticConfig(staticIP, staticSubnetMask, StaticGatewayIP);

        public NetworkConfiguration GetStaticConfig(IPAddress staticIP,
                                                    IPAddress staticSubnetMask,
                                                    IPAddress staticGatewayIP)
        {
            return new NetworkConfiguration(DhcpModes.StaticIp, staticIP, staticSubnetMask, staticGatewayIP);
        }
    }
}
