/*
 * Translates between a fixed 256-byte info-page flash block and three typed parts: the serial
 * number, the network configuration and the description. ParseData reads a block received from the
 * device, ParseTcpInfoPage takes the same parts from a page read over TCP, and ToFlashBlock writes
 * them into a fresh block with the same response ID. Both directions use the shared offsets below,
 * so all-zero addresses are read as null and null addresses are written as zeros.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Torlafen.Print.Connection;

namespace Torlafen.Print.PrinterDefinitions
{
    /// <summary>
    /// When flashing an info page block to the printer, this class will build the flash block.
    /// </summary>
    [DebuggerDisplay("{ToString()}")]
    public record InfoPageFlashBuilder
    {
        /// <summary>
        /// Block layout: serial in bytes 0–9, address-mode byte at 10, IP at 11–14, subnet mask at
        /// 15–18, gateway at 19–22, and a 64-byte description at 55–118.
        /// </summary>
        private static int DescriptionLength { get; } = 64;

        private static int DescriptionOffset { get; } = 55;

        private static int EthernetTypeOffset { get; } = 10;

        private static int GatewayIpOffset { get; } = 19;

        private static int SerialNumberOffset { get; } = 0;

        private static int StaticIpOffset { get; } = 11;

        private static int SubnetMaskOffset { get; } = 15;

        /// <summary>Constructor</summary>
        public InfoPageFlashBuilder(InfoPageSerial deviceSerialNumber, PrinterDescription description, NetworkConfiguration networkConfig, int responseId)
        {
            DeviceSerialNumber = deviceSerialNumber;
            Description = description;
            NetworkConfig = networkConfig;
            ResponseId = responseId;
        }

        /// <summary>Printer description</summary>
        public PrinterDescription Description { get; init; }

        /// <summary>Device Serial Number</summary>
        public InfoPageSerial DeviceSerialNumber { get; init; }

        /// <summary>Network Configuration</summary>
        public NetworkConfiguration NetworkConfig { get; init; }

        /// <summary>Flash Block Response ID</summary>
        public int ResponseId { get; }

        /// <summary>
        /// Parses raw data into a deconstructed <see cref="InfoPageFlashBuilder"/>.
        /// </summary>
        /// <param name="sourceBlock">The received firmware flash page block object to parse.</param>
        public static InfoPageFlashBuilder ParseData(FlashPageBlock sourceBlock)
        {
            // Only a block of exactly 256 bytes is accepted, because every offset below assumes
            // that size.
            byte[] bytes = sourceBlock.Bytes ?? throw new ArgumentNullException(nameof(bytes));
            if (bytes.Length != 256)
            {
                throw new ArgumentException($"{nameof(bytes)} must be 256 bytes exactly.");
            }

            // Get Serial Number
            var serialNumber = Encoding.ASCII.GetString(bytes, 0, 10);

            // Get network info
            var ethernetType = bytes[EthernetTypeOffset];
            // Each address is copied out as four bytes; TryParseIPAddress later turns an all-zero
            // run into null.
            var ipBytes = new ArraySegment<byte>(bytes, StaticIpOffset, 4).ToArray();
            var subnetBytes = new ArraySegment<byte>(bytes, SubnetMaskOffset, 4).ToArray();
            var gatewayBytes = new ArraySegment<byte>(bytes, GatewayIpOffset, 4).ToArray();

            // Byte 2 maps to dynamic and 1 to static; any other value, such as 0 or 7, maps to
            // disabled, which ToFlashBlock writes back as 0.
            var dhcpMode = ethernetType switch
            {
                2 => DhcpModes.DynamicIp,
                1 => DhcpModes.StaticIp,
                _ => DhcpModes.Disabled
            };

            // The whole 64-byte field is decoded and then cut at the first NUL, so "Lab\0\0..."
            // becomes "Lab", and a field with no NUL keeps all 64 characters.
            var description = Encoding.ASCII.GetString(bytes, DescriptionOffset, DescriptionLength);

            // Truncate the description if it contains a null terminator
            description = description.Split(new[] { '\0' }, 2)[0];

            // Wrapping the serial in InfoPageSerial re-checks its length; reading exactly 10 bytes
            // keeps it within that limit.
            var builder = new InfoPageFlashBuilder(
                new InfoPageSerial(serialNumber),
                new PrinterDescription(description),
                new NetworkConfiguration(dhcpMode, TryParseIPAddress(ipBytes), TryParseIPAddress(subnetBytes), TryParseIPAddress(gatewayBytes)),
                sourceBlock.ResponseId);

            return builder;
        }

        /// <summary>
        /// Parses a <see cref="TcpInfoPage" /> object into a deconstructed <see cref="InfoPageFlashBuilder"/>.
        /// </summary>
        /// <param name="infoPage">TCP info page to parse.</param>
        /// <param name="responseId">Flash Block Response Id</param>
        public static InfoPageFlashBuilder ParseTcpInfoPage(TcpInfoPage infoPage, int responseId)
        {
            return new InfoPageFlashBuilder(new InfoPageSerial(infoPage.SerialNumber), infoPage.Description, infoPage.NetworkConfiguration, responseId);
        }

        /// <summary>
        /// Constructs a flash block object suitable (ignoring firmware checksum restrictions) to be flashed to the printer.
        /// </summary>
        public FlashPageBlock ToFlashBlock()
        {
            // Starts from all zeros, so anything left unset (null network configuration, addresses
            // or description) comes out as zero bytes; the serial, implicitly converted to a
            // string of at most 10 ASCII characters, fits before the address-mode byte at offset
            // 10.
            var bytes = new byte[256];

            // Set Serial Number
            Encoding.ASCII.GetBytes(DeviceSerialNumber).CopyTo(bytes, SerialNumberOffset);

            if (NetworkConfig is not null)
            {
                // The inverse of the mapping in ParseData: dynamic is 2, static is 1, and anything
                // else is 0.
                byte ethernetType = NetworkConfig.DhcpMode switch
                {
                    DhcpModes.DynamicIp => 2,
                    DhcpModes.StaticIp => 1,
                    _ => 0
                };

                bytes[EthernetTypeOffset] = ethernetType;

                if (NetworkConfig.IpAddress is not null)
                {
                    var ipBytes = NetworkConfig.IpAddress.GetAddressBytes();
                    // GetAddressBytes returns 16 bytes for an IPv6 address, which the 4-byte slot
                    // cannot hold, so only IPv4 addresses get written.
                    if (ipBytes.Length != 4)
                    {
                        throw new FormatException($"Static IP shouldn't be more than 4 bytes...");
                    }

                    ipBytes.CopyTo(bytes, StaticIpOffset);
                }

                if (NetworkConfig.StaticSubnetMask is not null)
                {
                    var subnetbytes = NetworkConfig.StaticSubnetMask.GetAddressBytes();
                    if (subnetbytes.Length != 4)
                    {
                        throw new FormatException($"Subnet Mask shouldn't be more than 4 bytes...");
                    }

                    subnetbytes.CopyTo(bytes, SubnetMaskOffset);
                }

                if (NetworkConfig.StaticGatewayIP is not null)
                {
                    var gatewaybytes = NetworkConfig.StaticGatewayIP.GetAddressBytes();
                    if (gatewaybytes.Length != 4)
                    {
                        throw new FormatException($"Gateway IP shouldn't be more than 4 bytes...");
                    }

                    gatewaybytes.CopyTo(bytes, GatewayIpOffset);
                }
            }

            // The text is ASCII-encoded at offset 55, and characters outside ASCII become '?'.
            if (Description is not null)
            {
                Encoding.ASCII.GetBytes(Description.Text).CopyTo(bytes, DescriptionOffset);
            }

            // Reuses the ResponseId given at construction, so a block that is parsed and rebuilt
            // keeps the same ID.
            return new FlashPageBlock(ResponseId, new ByteSequence(bytes).GetBytes());
        }

        /// <inheritdoc cref="object.ToString()" />
        public override string ToString() => $"[Serial: {DeviceSerialNumber}] [ResponseID: {ResponseId}]";

        private static IPAddress TryParseIPAddress(byte[] bytes)
        {
            IPAddress ip = null;

            // If we have a non-zero byte, then we have a valid IP address
            if (bytes.Any(b => b != 0))
            {
                ip = new IPAddress(bytes);
            }

            return ip;
        }
    }
}
