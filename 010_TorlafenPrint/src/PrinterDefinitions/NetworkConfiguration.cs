/*
 * Holds an immutable network setup for a printer: a DHCP mode plus an IP address, subnet mask and
 * gateway. Equality and hashing use all four values, and ToString prints the addresses only in
 * static mode. The transformer methods return new instances instead of changing this one, and they
 * carry the current addresses into the new mode.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net;

namespace Torlafen.Print.PrinterDefinitions
{
	[DebuggerDisplay("{ToString()}")]
	public class NetworkConfiguration
	{
		public NetworkConfiguration(DhcpModes dhcpMode, IPAddress ipAddress, IPAddress staticSubnetMask, IPAddress staticGatewayIP)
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


		#region Equals and Ops

		/// <summary>
		/// Two configurations are equal only when the mode and all three addresses match. The
		/// addresses count even in dynamic or disabled mode, so two dynamic setups with different
		/// stored static values are unequal. The default IPAddress comparer treats two null
		/// addresses as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var configuration = obj as NetworkConfiguration;
			return (configuration != null) &&
				   (DhcpMode == configuration.DhcpMode) &&
				   (EqualityComparer<IPAddress>.Default.Equals(StaticGatewayIP,
					   configuration.StaticGatewayIP)) &&
				   (EqualityComparer<IPAddress>.Default.Equals(IpAddress, configuration.IpAddress)) &&
				   (EqualityComparer<IPAddress>.Default.Equals(StaticSubnetMask,
					   configuration.StaticSubnetMask));
		}

		public override int GetHashCode()
		{
			var hashCode = 1129546271;
			hashCode = (hashCode * -1521134295) + DhcpMode.GetHashCode();
			hashCode = (hashCode * -1521134295) +
					   EqualityComparer<IPAddress>.Default.GetHashCode(StaticGatewayIP);
			hashCode = (hashCode * -1521134295) +
					   EqualityComparer<IPAddress>.Default.GetHashCode(IpAddress);
			hashCode = (hashCode * -1521134295) +
					   EqualityComparer<IPAddress>.Default.GetHashCode(StaticSubnetMask);
            return hashCode;
		}
		#endregion Equals and Ops

		[SuppressMessage("ReSharper", "SwitchStatementMissingSomeCases")]
		public override string ToString()
		{
			switch (DhcpMode)
			{
				case DhcpModes.StaticIp:
					return $"{DhcpMode} => [IP: {IpAddress}] [Subnet: {StaticSubnetMask}] [Gateway: {StaticGatewayIP}]";
				default:
					return $"{DhcpMode}";
			}
		}

		#region Transformers

		/// <summary>
		/// Switching to disabled or dynamic mode keeps the current IP, mask and gateway, so a later
		/// GetStaticConfig(ip) brings back the old mask and gateway.
		/// </summary>
		public NetworkConfiguration GetDisabledConfig() => new NetworkConfiguration(
			DhcpModes.Disabled, IpAddress, StaticSubnetMask, StaticGatewayIP);

		public NetworkConfiguration GetDynamicConfig() => new NetworkConfiguration(
			DhcpModes.DynamicIp, IpAddress, StaticSubnetMask, StaticGatewayIP);

		/// <summary>
		/// Each shorter overload takes the missing mask or gateway from this instance and forwards
		/// to the three-argument version.
		/// </summary>
		public NetworkConfiguration GetStaticConfig(IPAddress staticIP) => GetStaticConfig(staticIP, StaticSubnetMask);

		public NetworkConfiguration GetStaticConfig(IPAddress staticIP, IPAddress staticSubnetMask) => GetStaticConfig(staticIP, staticSubnetMask, StaticGatewayIP);

		public NetworkConfiguration GetStaticConfig(IPAddress staticIP, IPAddress staticSubnetMask,
			IPAddress staticGatewayIP) =>
				new NetworkConfiguration(DhcpModes.StaticIp, staticIP, staticSubnetMask, staticGatewayIP);
		#endregion Transformers
	}
}
