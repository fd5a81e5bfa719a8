/*
 * Represents a printer's 256-byte serial flash page as an immutable value: ParseData decodes the
 * raw page, the Set methods return changed copies, and ToBytes encodes it back in the same layout.
 * The layout holds a 10-byte ASCII serial number at offset 0, an ethernet mode byte at 10, three
 * 4-byte IPv4 addresses at 11, 15 and 19, and a 64-byte ASCII description at 55. ResponseId is
 * carried through every copy but takes no part in equality or hashing.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Linq;
using System.Text;

namespace Torlafen.Print.PrinterDefinitions
{
    [DebuggerDisplay("{ToString()}")]
    public class SerialFlashPageBlock
    {
        SerialFlashPageBlock(string deviceSerialNumber, PrinterDescription description, NetworkConfiguration networkConfig, int responseId)
        {
            DeviceSerialNumber = deviceSerialNumber;
            Description = description;
            NetworkConfig = networkConfig;
            ResponseId = responseId;
        }

        public PrinterDescription Description { get; }
        public string DeviceSerialNumber { get; }
        public NetworkConfiguration NetworkConfig { get; }
        internal int ResponseId  { get; }

        /// <summary>
        /// Two blocks with the same description, serial and network settings are equal even when
        /// their ResponseId differs.
        /// </summary>
        public override bool Equals(object obj)
        {
            var item = obj as SerialFlashPageBlock;
            return item != null &&
                   Description == item.Description &&
                   DeviceSerialNumber == item.DeviceSerialNumber &&
                   NetworkConfig.Equals(item.NetworkConfig);
        }

        public override int GetHashCode()
        {
            var hashCode = 1287588550;
            // Combines the same three fields that Equals compares, so equal blocks hash alike.
            hashCode = hashCode * -1521134295 + EqualityComparer<PrinterDescription>.Default.GetHashCode(Description);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DeviceSerialNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<NetworkConfiguration>.Default.GetHashCode(NetworkConfig);
            return hashCode;
        }

        public SerialFlashPageBlock SetDescription(PrinterDescription description)
        {
            return new SerialFlashPageBlock(DeviceSerialNumber, description, NetworkConfig, ResponseId);
        }

        public SerialFlashPageBlock SetDeviceSerialNumber(string newSerialNumber)
        {
            // The serial field is 10 bytes wide; a shorter value is accepted, and ToBytes leaves
            // the unused bytes zero.
            if (newSerialNumber.Length > 10)
            {
                throw new System.ArgumentException("Value given had length exceeding 10 characters");
            }
            return new SerialFlashPageBlock(newSerialNumber, Description, NetworkConfig, ResponseId);
        }

        public SerialFlashPageBlock SetNetworkConfig(NetworkConfiguration newConfig)
        {
            return new SerialFlashPageBlock(DeviceSerialNumber, Description, newConfig, ResponseId);
        }

        public override string ToString() => string.Format("[Serial: {0}] [ResponseID: {1}]", DeviceSerialNumber, ResponseId);


        static int SerialNumberOffset { get; } = 0;

        static int EthernetTypeOffset { get; } = 10;
        static int StaticIpOffset { get; } = 11;
        static int SubnetMaskOffset { get; } = 15;
        static int GatewayIpOffset { get; } = 19;

        static int DescriptionOffset { get; } = 55;
        static int DescriptionLength { get; } = 64;

        public static SerialFlashPageBlock ParseData(byte[] bytes, int responseId)
        {
            if (bytes == null) throw new System.ArgumentNullException("bytes");
            // Any other length is rejected, since all the offsets below assume the full page.
            if (bytes.Length != 256) throw new System.ArgumentException("bytes must be 256 bytes exactly.");

            // All 10 bytes are read without trimming, so unused zero bytes stay in the string as
            // NUL characters, unlike the description below.
            string SerialNumber = Encoding.ASCII.GetString(bytes, 0, 10);

            byte ehternetType = bytes[EthernetTypeOffset];
            byte[] ipBytes = new System.ArraySegment<byte>(bytes, StaticIpOffset, 4).ToArray();
            byte[] subnetMaskBytes = new System.ArraySegment<byte>(bytes, SubnetMaskOffset, 4).ToArray();
            byte[] gatewayBytes = new System.ArraySegment<byte>(bytes, GatewayIpOffset, 4).ToArray();

            // Mode byte 2 means dynamic IP and 1 means static IP; any other value, 0 included,
            // maps to Disabled. ToBytes writes the same codes back.
            DhcpModes mode = ehternetType switch
            {
                2 => DhcpModes.DynamicIp,
                1 => DhcpModes.StaticIp,
                _ => DhcpModes.Disabled,
            };
            string description = Encoding.ASCII.GetString(bytes, DescriptionOffset, DescriptionLength);
            // Cuts the text at the first NUL, so "Front desk\0\0..." becomes "Front desk"; with no
            // NUL, all 64 characters remain.
            description = description.Split(new[] { '\0' }, 2)[0];
            PrinterDescription printerDescription = new PrinterDescription(description);

            return new SerialFlashPageBlock
            (
                SerialNumber,
                printerDescription,
                new NetworkConfiguration(mode, TryParseIPAddress(ipBytes), TryParseIPAddress(subnetMaskBytes), TryParseIPAddress(gatewayBytes)),
                responseId
            );
        }

        static IPAddress TryParseIPAddress(byte[] bytes)
        {
            IPAddress address = null;
            // An all-zero address is read as not set and yields null, which ToBytes turns back
            // into zero bytes; otherwise {192,168,1,20} gives 192.168.1.20.
            if (bytes.Any(b => b != 0x00))
            {
                // if it's ipv4, address.AddressFamily returns InterNetwork
                // and if it's ipv6, address.AddressFamily returns InterNetworkV6
                address = new IPAddress(bytes);
            }
            return address;
        }

        /// <summary>
        /// Copies the fields from a TCP info page as they are, without the 10-character serial
        /// check of SetDeviceSerialNumber.
        /// </summary>
        public static SerialFlashPageBlock ParseTcpInfoPage(TcpInfoPage infoPage, int responseId)
            => new SerialFlashPageBlock(infoPage.SerialNumber, infoPage.Description, infoPage.NetworkConfiguration, responseId);

        public ByteSequence ToBytes()
        {
            // Bytes not written below stay zero, including offsets 23–54 and everything after the
            // description.
            byte[] data = new byte[256];
            // Encoding.ASCII writes one byte per character and uses '?' for characters outside
            // ASCII.
            Encoding.ASCII.GetBytes(DeviceSerialNumber).CopyTo(data, SerialNumberOffset);
            // With no network config, the mode byte and all three addresses stay zero, which
            // ParseData reads back as Disabled with null addresses.
            if (NetworkConfig != null)
            {
                byte ethernetType = NetworkConfig.DhcpMode switch
                {
                    DhcpModes.DynamicIp => 2,
                    DhcpModes.StaticIp => 1,
                    _ => 0,
                };
                data[EthernetTypeOffset] = ethernetType;
                if (NetworkConfig.IpAddress != null)
                {
                    byte[] ipBytes = NetworkConfig.IpAddress.GetAddressBytes();
                    // Only 4-byte IPv4 addresses fit this field; an IPv6 address gives 16 bytes
                    // and is rejected with FormatException.
                    if (ipBytes.Length != 4)
                    {
                        throw new System.FormatException("Static IP shouldn't be more than 4 bytes...");
                    }
                    ipBytes.CopyTo(data, StaticIpOffset);
                }
                if (NetworkConfig.StaticSubnetMask != null)
                {
                    byte[] subnetBytes = NetworkConfig.StaticSubnetMask.GetAddressBytes();
                    if (subnetBytes.Length != 4)
                    {
                        throw new System.FormatException("Subnet Mask shouldn't be more than 4 bytes...");
                    }
                    subnetBytes.CopyTo(data, SubnetMaskOffset);
                }
                if (NetworkConfig.StaticGatewayIP != null)
                {
                    byte[] gatewayBytes = NetworkConfig.StaticGatewayIP.GetAddressBytes();
                    if (gatewayBytes.Length != 4)
                    {
                        throw new System.FormatException("Gateway IP shouldn't be more than 4 bytes...");
                    }
                    gatewayBytes.CopyTo(data, GatewayIpOffset);
                }
            }
            if (Description != null)
            {
                Encoding.ASCII.GetBytes(Description.Text).CopyTo(data, DescriptionOffset);
            }
            return new ByteSequence(data);
        }
    }
}
