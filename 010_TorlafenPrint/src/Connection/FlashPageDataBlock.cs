/*
 * Holds a printer's flash page settings (serial number, description and network configuration),
 * and converts them to and from a fixed 256-byte block. Each instance also carries the ResponseId
 * of the read that produced it. The Set methods never change an instance; each returns a copy that
 * keeps the same ResponseId. Equality and hashing leave ResponseId out, so two reads with the same
 * contents compare equal even though their ids differ. FlashPageManager relies on this when it
 * checks the printer's page against its cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Connection
{
	[DebuggerDisplay("{ToString()}")]
	internal class FlashPageDataBlock
	{
		/// <summary>
		/// The constructor is private, so instances only come from ParseData, ParseTcpInfoPage or
		/// the Set copies.
		/// </summary>
		private FlashPageDataBlock(string deviceSerialNumber, PrinterDescription description,
								   NetworkConfiguration networkConfig, int responseId)
			=> (DeviceSerialNumber, Description, NetworkConfig, ResponseId) =
			   (deviceSerialNumber, description, networkConfig, responseId);

		public PrinterDescription Description { get; }
		public string DeviceSerialNumber { get; }
		public NetworkConfiguration NetworkConfig { get; }
		/// <summary>
		/// Set by the caller of ParseData or ParseTcpInfoPage and carried through every Set copy,
		/// so an edited block can still be matched to the read it came from.
		/// </summary>
		internal int ResponseId { get; }

		/// <summary>
		/// ResponseId is left out on purpose: a fresh read with a higher id still equals the cached
		/// block if the settings are the same.
		/// </summary>
		public override bool Equals(object obj)
			=> obj is FlashPageDataBlock other &&
			   Description == other.Description &&
			   DeviceSerialNumber == other.DeviceSerialNumber &&
			   NetworkConfig.Equals(other.NetworkConfig);

		/// <summary>
		/// Combines the same three fields that Equals compares, so blocks that are equal apart from
		/// ResponseId also hash the same.
		/// </summary>
		public override int GetHashCode()
		{
			var hashCode = 1287588550;
			hashCode = (hashCode * -1521134295) + EqualityComparer<PrinterDescription>.Default.GetHashCode(Description);
			hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(DeviceSerialNumber);
			hashCode = (hashCode * -1521134295) + EqualityComparer<NetworkConfiguration>.Default.GetHashCode(NetworkConfig);
			return hashCode;
		}

		public FlashPageDataBlock SetDescription(PrinterDescription description)
			=> new FlashPageDataBlock(DeviceSerialNumber, description, NetworkConfig, ResponseId);

		public FlashPageDataBlock SetDeviceSerialNumber(string newSerialNumber)
		{
			// The 256-byte layout holds the serial in bytes 0 to 9, and byte 10 is the Ethernet
			// mode, so more than 10 ASCII characters would not fit.
			if (newSerialNumber.Length > 10)
				throw new ArgumentException("Value given had length exceeding 10 characters");

			return new FlashPageDataBlock(newSerialNumber, Description, NetworkConfig, ResponseId);
		}

		public FlashPageDataBlock SetNetworkConfig(NetworkConfiguration newConfig)
			=> new FlashPageDataBlock(DeviceSerialNumber, Description, newConfig, ResponseId);

		public override string
			ToString() =>
			$"[Serial: {DeviceSerialNumber}] [ResponseID: {ResponseId}]";

		#region Methods

		/// <summary>
		/// Layout: bytes 0 to 9 are the ASCII serial, byte 10 is the Ethernet mode, 11 to 14 the
		/// static IP, 15 to 18 the subnet mask, 19 to 22 the gateway, and 55 to 118 the 64-byte
		/// description. Any other length throws before any byte is read.
		/// </summary>
		internal static FlashPageDataBlock ParseData(byte[] bytes, int responseId)
		{
			if (bytes == null)
				throw new ArgumentNullException("bytes");
			if (bytes.Length != 256)
				throw new ArgumentException("bytes must be 256 bytes exactly.");

			// All 10 bytes are taken, with no trimming of trailing zero bytes.
			string serialNumber = Encoding.ASCII.GetString(bytes, 0, 10);

			byte ethernetByte = bytes[EthernetTypeOffset];
			byte[] staticIpBytes = new ArraySegment<byte>(bytes, StaticIpOffset, 4).ToArray();
			byte[] subnetMaskBytes = new ArraySegment<byte>(bytes, SubnetMaskOffset, 4).ToArray();
			byte[] gatewayIPBytes = new ArraySegment<byte>(bytes, GatewayIpOffset, 4).ToArray();

			// Reverses the encoding in ToBytes: 2 gives DynamicIp and 1 gives StaticIp. Any other
			// byte, including 0, gives Disabled.
			var dhcpMode = ethernetByte switch
			{
				2 => DhcpModes.DynamicIp,
				1 => DhcpModes.StaticIp,
				_ => DhcpModes.Disabled,
			};

			// Reads the whole 64-byte description slot starting at offset 55.
			var printerDescription = Encoding.ASCII.GetString(bytes, DescriptionOffset, DescriptionLength);

			// Stops at first null in the string.
			printerDescription = printerDescription.Split(new[] { '\0' }, 2)[0];

			NetworkConfiguration config = new NetworkConfiguration(dhcpMode,
				TryParseIPAddress(staticIpBytes),
				TryParseIPAddress(subnetMaskBytes), TryParseIPAddress(gatewayIPBytes));

			PrinterDescription description = new PrinterDescription(printerDescription);
			return new FlashPageDataBlock(serialNumber, description, config, responseId);
		}

		/// <summary>
		/// An all-zero field becomes null rather than 0.0.0.0. ToBytes skips null addresses and
		/// leaves zeros, so an unset address survives a round trip. For example, {0,0,0,0} gives
		/// null and {10,0,0,5} gives 10.0.0.5.
		/// </summary>
		private static IPAddress TryParseIPAddress(byte[] bytes)
		{
			IPAddress result = null;

			if (bytes.Any(b => b != 0))
			{
				result = new IPAddress(bytes);
			}

			return result;
		}

		/// <summary>
		/// Builds the block straight from an already parsed TCP info page, with no byte decoding.
		/// </summary>
		internal static FlashPageDataBlock ParseTcpInfoPage(TcpInfoPage infoPage, int responseId)
			=> new FlashPageDataBlock(infoPage.SerialNumber, infoPage.Description, infoPage.NetworkConfiguration, responseId);

		/// <summary>
		/// Starts from a zeroed array, so anything left unset (a null NetworkConfig, null
		/// addresses, unused description bytes) stays 0 and parses back as Disabled, null or the
		/// end of the text.
		/// </summary>
		internal byte[] ToBytes()
		{
			byte[] bytes = new byte[256];

			// Insert device serial number
			Encoding.ASCII.GetBytes(DeviceSerialNumber).CopyTo(bytes, SerialNumberOffset);

			// Insert network info, if supporting TCP

			if (NetworkConfig != null)
			{
				// Must stay the inverse of the switch in ParseData. The enum's own numbering
				// (DynamicIp is 1) differs from this byte encoding (DynamicIp is 2).
				byte ethernetByte = NetworkConfig.DhcpMode switch
				{
					DhcpModes.DynamicIp => (byte)2,
					DhcpModes.StaticIp => 1,
					_ => 0,
				};

				bytes[EthernetTypeOffset] = ethernetByte;

				if (NetworkConfig.IpAddress != null)
				{
					byte[] staticIPBytes = NetworkConfig.IpAddress.GetAddressBytes();

					// GetAddressBytes returns 16 bytes for an IPv6 address. Only a 4-byte IPv4
					// address fits the 4-byte slot.
					if (staticIPBytes.Length != 4)
						throw new FormatException("Static IP shouldn't be more than 4 bytes...");

					staticIPBytes.CopyTo(bytes, StaticIpOffset);
				}

				if (NetworkConfig.StaticSubnetMask != null)
				{
					byte[] subnetMaskBytes = NetworkConfig.StaticSubnetMask.GetAddressBytes();

					if (subnetMaskBytes.Length != 4)
						throw new FormatException("Subnet Mask shouldn't be more than 4 bytes...");

					subnetMaskBytes.CopyTo(bytes, SubnetMaskOffset);
				}

				if (NetworkConfig.StaticGatewayIP != null)
				{
					byte[] gatewayIPBytes = NetworkConfig.StaticGatewayIP.GetAddressBytes();

					if (gatewayIPBytes.Length != 4)
						throw new FormatException("Gateway IP shouldn't be more than 4 bytes...");

					gatewayIPBytes.CopyTo(bytes, GatewayIpOffset);
				}
			}


			// Insert description

			if (Description != null)
			{
				// Bytes written after the text stay zero, and ParseData cuts the description at
				// the first zero byte.
				Encoding.ASCII.GetBytes(Description.Text).CopyTo(bytes, DescriptionOffset);
			}

			return bytes;
		}

		#endregion Methods


		#region Properties
		/// <summary>
		/// These offsets and the length define the 256-byte layout that both ParseData and ToBytes
		/// use.
		/// </summary>
		private static int DescriptionLength { get; } = 64;
		private static int DescriptionOffset { get; } = 55;
		private static int EthernetTypeOffset { get; } = 10;
		private static int GatewayIpOffset { get; } = 19;
		private static int SerialNumberOffset { get; } = 0;
		private static int StaticIpOffset { get; } = 11;
		private static int SubnetMaskOffset { get; } = 15;


		#endregion Properties
	}
}
