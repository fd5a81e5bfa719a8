/*
 * Byte-level checks of LX500 commands. Eight-byte commands end with a one-byte checksum. An info
 * flash page is parsed out of a padded reply, edited, and rebuilt into the store command that
 * carries the page back.
 */
using System.Linq;
using System.Net;
using System.Text;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Printers.LX500Definitions;
using Xunit;

namespace Torlafen.Tests.Print.Core
{
    public class CommandAndFlashPageTests
    {
        [Fact]
        public void EightByteCommandEndsWithTheSumOfItsFirstSevenBytes()
        {
            // The checksum byte is 0x1B + 0x04 + 0x12 + 0x02 = 0x33.
            var readFlashPage2 = new byte[] { 0x1B, 0x04, 0x12, 0x02, 0x00, 0x00, 0x00, 0x33 };
            Assert.Equal(readFlashPage2, Hc11Command.OneByte(0x12, 2).GetBytes());
            Assert.Equal(readFlashPage2, new StatusContractLX500().GetFlashPageData(2).GetBytes());

            // The sum wraps at 256.
            Assert.Equal(new byte[] { 0x1B, 0x04, 0x17, 0xFF, 0xFF, 0x12, 0x34, 0x7A },
                Hc11Command.FourBytes(0x17, 0xFF, 0xFF, 0x12, 0x34).GetBytes());
            // 0x1B + 0x04 + 0x40 + 0x02 + 0xFF + 0xFF = 607, and 607 − 512 = 95 = 0x5F.
            Assert.Equal(new byte[] { 0x1B, 0x04, 0x00, 0x40, 0x02, 0xFF, 0xFF, 0x5F },
                LX500ByteCommand.C00_SystemPage(0x40, 2, 0xFF, 0xFF).GetBytes());
        }

        [Fact]
        public void InfoPageIsParsedFromAFlashReplyAndBuiltIntoAStoreCommand()
        {
            // Layout used here: serial in ASCII at offset 0, a mode byte at 10 (1 parses as
            // StaticIp), three 4-byte addresses from 11 (IP, mask, gateway), and a null-terminated
            // description at 55.
            var page = new byte[256];
            Encoding.ASCII.GetBytes("LX5-000123").CopyTo(page, 0);
            page[10] = 1;
            new byte[] { 127, 0, 0, 5, 255, 0, 0, 0, 127, 0, 0, 1 }.CopyTo(page, 11);
            Encoding.ASCII.GetBytes("Line 2\0").CopyTo(page, 55);
            // The page is padded with twelve 0xAA bytes before it and two 0xBB bytes after it, and
            // Parse must pick out just the 256 page bytes.
            var reply = Enumerable.Repeat((byte)0xAA, 12).Concat(page).Concat(new byte[] { 0xBB, 0xBB }).ToArray();

            // Fold yields the block, or null if parsing failed.
            var block = FlashPageBlock.Parse(reply, 7).Fold(b => b, () => null);
            var info = InfoPageFlashBuilder.ParseData(block);
            Assert.Equal("LX5-000123", (string)info.DeviceSerialNumber);
            Assert.Equal("Line 2", info.Description.Text);
            Assert.Equal(DhcpModes.StaticIp, info.NetworkConfig.DhcpMode);
            Assert.Equal(IPAddress.Parse("127.0.0.5"), info.NetworkConfig.IpAddress);
            Assert.Equal(IPAddress.Parse("255.0.0.0"), info.NetworkConfig.StaticSubnetMask);
            Assert.Equal(IPAddress.Parse("127.0.0.1"), info.NetworkConfig.StaticGatewayIP);

            // Only the description changes, so the rebuilt page differs from the original only at
            // "Packing\0" from offset 55.
            var built = (info with { Description = new PrinterDescription("Packing") }).ToFlashBlock();
            var expected = (byte[])page.Clone();
            Encoding.ASCII.GetBytes("Packing\0").CopyTo(expected, 55);
            Assert.Equal(expected, built.Bytes);
            Assert.Equal(7, built.ResponseId);

            var store = new StatusContractLX500().SendFlashPageData(2, new ByteSequence(built.Bytes)).GetBytes();
            // The store command opens with the eight-byte command 0x11 for page 2, whose checksum
            // is 0x1B + 0x04 + 0x11 + 0x02 = 0x32, followed by five header bytes.
            Assert.Equal(new byte[] { 0x1B, 0x04, 0x11, 0x02, 0x00, 0x00, 0x00, 0x32, 0x01, 0x01, 0x05, 0x43, 0x02 }, store.Take(13));
            Assert.Equal(expected, store.Skip(13).Take(256));
            // Byte 269 (13 + 256) is the sum of the five header bytes and the page, cut to one
            // byte by the cast.
            Assert.Equal((byte)(0x01 + 0x05 + 0x43 + 0x02 + expected.Sum(b => b)), store[269]);
            // A single 0x04 closes the command.
            Assert.Equal(new byte[] { 0x04 }, store.Skip(270));
        }
    }
}
