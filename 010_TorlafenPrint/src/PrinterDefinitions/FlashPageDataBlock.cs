/*
 * Holds a 256-byte flash page record made of a device serial number, a network setup and a printer
 * description, and converts it to and from that fixed byte layout. ParseData reads each field at
 * its fixed offset from a raw block, and ToBytes writes the fields back at the same offsets into a
 * zeroed array. ParseTcpInfoPage builds a block from an already parsed info page instead.
 * Instances never change: each Set method returns a new block that carries the other fields and
 * ResponseId over unchanged. Equals and GetHashCode compare description, serial and network config
 * but ignore ResponseId.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;

namespace Torlafen.Print.PrinterDefinitions
{
	[DebuggerDisplay("{ToString()}")]
	public class FlashPageDataBlock
	{
		/// <summary>
		/// Together the offsets give the layout: serial in bytes 0-9, the DHCP mode byte at 10, IP
		/// at 11-14, subnet mask at 15-18, gateway at 19-22 and description at 55-118 (55 + 64),
		/// all inside the 256-byte block.
		/// </summary>
		private static int DescriptionLength { get; } = 64;
		private static int DescriptionOffset { get; } = 55;
		private static int EthernetTypeOffset { get; } = 10;
		private static int GatewayIpOffset { get; } = 19;
		private static int SerialNumberOffset { get; } = 0;
		private static int StaticIpOffset { get; } = 11;
		private static int SubnetMaskOffset { get; } = 15;
		private FlashPageDataBlock(string deviceSerialNumber, PrinterDescription description, NetworkConfiguration networkConfig, int responseId)
		{
			DeviceSerialNumber = deviceSerialNumber;
			Description = description;
			NetworkConfig = networkConfig;
			ResponseId = responseId;
		}
		public PrinterDescription Description { get; }
		public string DeviceSerialNumber { get; }
		public NetworkConfiguration NetworkConfig { get; }
		internal int ResponseId { get; }
		public override bool Equals(object obj)
		{
			if (!(obj is FlashPageDataBlock flashPageDataBlock))
			{
				return false;
			}
			return Description == flashPageDataBlock.Description && DeviceSerialNumber == flashPageDataBlock.DeviceSerialNumber && Equals(NetworkConfig, flashPageDataBlock.NetworkConfig);
		}
		public override int GetHashCode()
		{
			int num = 1287588550;
			num = num * -1521134295 + global::System.Collections.Generic.EqualityComparer<PrinterDescription>.Default.GetHashCode(Description);
			num = num * -1521134295 + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(DeviceSerialNumber);
			return num * -1521134295 + global::System.Collections.Generic.EqualityComparer<NetworkConfiguration>.Default.GetHashCode(NetworkConfig);
		}
		public FlashPageDataBlock SetDescription(PrinterDescription description)
		{
			return new FlashPageDataBlock(DeviceSerialNumber, description, NetworkConfig, ResponseId);
		}
		public FlashPageDataBlock SetDeviceSerialNumber(string newSerialNumber)
		{
			// The cap matches the 10-byte serial field that ParseData reads, because ASCII
			// encoding gives one byte per character; a null value throws NullReferenceException
			// here rather than ArgumentException.
			if (newSerialNumber.Length > 10)
			{
				throw new ArgumentException("Value given had length exceeding 10 characters");
			}
			return new FlashPageDataBlock(newSerialNumber, Description, NetworkConfig, ResponseId);
		}
		public FlashPageDataBlock SetNetworkConfig(NetworkConfiguration newConfig)
		{
			return new FlashPageDataBlock(DeviceSerialNumber, Description, newConfig, ResponseId);
		}
		public override string ToString()
		{
			// DebuggerDisplay shows this text, so debugger views list only the serial and
			// ResponseId.
			return string.Format("[" + "Serial: {0}" + "] " + "[" + "ResponseID: {1}" + "]", DeviceSerialNumber, ResponseId);
		}
		public static FlashPageDataBlock ParseData(byte[] bytes, int responseId)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}
			if (!(bytes.Length == 256))
			{
				throw new ArgumentException("bytes must be 256 bytes exactly.");
			}
			// The serial is read as exactly 10 characters without trimming, so an 8-character
			// serial keeps two trailing '\0' characters in the string.
			string @string = Encoding.ASCII.GetString(bytes, 0, 10);
			byte b = bytes[EthernetTypeOffset];
			byte[] array = bytes.Skip(StaticIpOffset).Take(4).ToArray();
			byte[] array2 = bytes.Skip(SubnetMaskOffset).Take(4).ToArray();
			byte[] array3 = bytes.Skip(GatewayIpOffset).Take(4).ToArray();
			// Byte 2 maps to DynamicIp, 1 to StaticIp and anything else to Disabled; ToBytes
			// writes Disabled back as 0, so an unknown byte such as 7 comes back as 0 after a
			// round trip.
			DhcpModes dhcpModes = b switch
			{
				2 => DhcpModes.DynamicIp,
				1 => DhcpModes.StaticIp,
				_ => DhcpModes.Disabled,
			};
			string text = Encoding.ASCII.GetString(bytes, DescriptionOffset, DescriptionLength);
			// Cuts the description at its first NUL, so "ABC\0\0..." becomes "ABC"; if no NUL is
			// present, all 64 characters are kept.
			text = text.Split(new char[1] { '\0' }, 2)[0];
			return new FlashPageDataBlock(@string, new PrinterDescription(text), new NetworkConfiguration(dhcpModes, TryParseIPAddress(array), TryParseIPAddress(array2), TryParseIPAddress(array3)), responseId);
		}
		private static IPAddress TryParseIPAddress(byte[] bytes)
		{
			IPAddress result = null;
			if (bytes.Any((byte b) => b != 0))
			{
				result = new IPAddress(bytes);
			}
			return result;
		}
		public static FlashPageDataBlock ParseTcpInfoPage(TcpInfoPage infoPage, int responseId)
		{
			return new FlashPageDataBlock(infoPage.SerialNumber, infoPage.Description, infoPage.NetworkConfiguration, responseId);
		}
		public byte[] ToBytes()
		{
			byte[] array = new byte[256];
			Encoding.ASCII.GetBytes(DeviceSerialNumber).CopyTo(array, SerialNumberOffset);
			// With no network config, bytes 10-22 stay zero, and ParseData reads them back as
			// Disabled with three null addresses.
			if (NetworkConfig != null)
			{
				byte b = NetworkConfig.DhcpMode switch
				{
					DhcpModes.DynamicIp => 2,
					DhcpModes.StaticIp => 1,
					_ => 0,
				};
				array[EthernetTypeOffset] = b;
				if (NetworkConfig.IpAddress != null)
				{
					byte[] addressBytes = NetworkConfig.IpAddress.GetAddressBytes();
					// IPv6 addresses give 16 bytes and are rejected here, since each address field
					// holds only four.
					if (!(addressBytes.Length == 4))
					{
						throw new FormatException("Static IP shouldn't be more than 4 bytes...");
					}
					addressBytes.CopyTo(array, StaticIpOffset);
				}
				if (NetworkConfig.StaticSubnetMask != null)
				{
					byte[] addressBytes2 = NetworkConfig.StaticSubnetMask.GetAddressBytes();
					if (!(addressBytes2.Length == 4))
					{
						throw new FormatException("Subnet Mask shouldn't be more than 4 bytes...");
					}
					addressBytes2.CopyTo(array, SubnetMaskOffset);
				}
				if (NetworkConfig.StaticGatewayIP != null)
				{
					byte[] addressBytes3 = NetworkConfig.StaticGatewayIP.GetAddressBytes();
					if (!(addressBytes3.Length == 4))
					{
						throw new FormatException("Gateway IP shouldn't be more than 4 bytes...");
					}
					addressBytes3.CopyTo(array, GatewayIpOffset);
				}
			}
			if (Description != null)
			{
				// The text is written without a terminator; the untouched zero bytes after it end
				// the string when ParseData splits on NUL.
				Encoding.ASCII.GetBytes(Description.Text).CopyTo(array, DescriptionOffset);
			}
			return array;
		}
	}
}
