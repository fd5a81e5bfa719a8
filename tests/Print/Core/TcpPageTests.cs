/*
 * Tests reading the printer's web pages. Info and status pages are parsed from raw HTTP replies,
 * on both well-formed and incomplete input. A status page that a local listener sends in small
 * segments must still be read whole.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Optional.Unsafe;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Connections.TcpPrinter;
using Torlafen.Print.PrinterDefinitions;
using Xunit;

namespace Torlafen.Tests.Print.Core
{
    public class TcpPageTests
    {
        /// <summary>
        /// Builds a 200 OK reply with headers, followed by the body and two trailing null bytes.
        /// </summary>
        private static byte[] Response(string body) =>
            Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\n\r\n" + body + "\0\0");

        [Fact]
        public void InfoPageGivesIdentityAndStaticOrDynamicNetwork()
        {
            // The MAC mixes upper and lower case, and VID and PID come as a "0x" pair separated by
            // a slash.
            var info = InfoPageDefinition.ParseContent(Response(
                "<html><body>Description: Line 2<br>Hostname: PTI-0001<br>MAC: AC:8B:9C:01:02:0f<br>" +
                "VID: 0x0F25 / 0x0049<br>Serial Num: SE000123<br>Static IP: 127.0.0.5<br>" +
                "Subnet Mask: 255.0.0.0<br>Gateway IP: 127.0.0.1<br></body></html>")).ValueOrFailure();
            Assert.Equal("Line 2", info.Description.Text);
            Assert.Equal("PTI-0001", info.HostName);
            // The MAC prints in lower case, whatever case it had on the page.
            Assert.Equal("ac:8b:9c:01:02:0f", info.Mac.ToString());
            Assert.Equal(new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString("0049")), new UsbDeviceIdentifier(info.Vid, info.Pid));
            Assert.Equal("SE000123", info.SerialNumber);
            Assert.Equal(new NetworkConfiguration(DhcpModes.StaticIp, IPAddress.Parse("127.0.0.5"), IPAddress.Parse("255.0.0.0"), IPAddress.Parse("127.0.0.1")),
                info.NetworkConfiguration);

            // An empty Static IP next to a Dynamic IP gives DynamicIp; this page also stops
            // without closing tags.
            var dynamic = InfoPageDefinition.ParseContent(Response(
                "<html><body>Description: <br>Hostname: PTI-0002<br>MAC: ac:8b:9c:01:02:03<br>" +
                "VID: 0x0F25 / 0x0032<br>Serial Num: 1<br>Static IP: <br>Dynamic IP: 127.0.0.6<br>")).ValueOrFailure();
            // A dynamic setup has no mask or gateway, so both are null.
            Assert.Equal(new NetworkConfiguration(DhcpModes.DynamicIp, IPAddress.Parse("127.0.0.6"), null, null), dynamic.NetworkConfiguration);

            // A non-200 reply yields no value.
            Assert.False(InfoPageDefinition.ParseContent(Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\n\r\n")).HasValue);
        }

        [Fact]
        public void StatusPageGivesTheRawStatusBytes()
        {
            // The raw status is space-separated hex pairs, read in either case ("0a", "7e").
            var bytes = StatusPageDefinition.ParseContent(Response(
                "<html><body><RawStatus>1B 04 05 53 00 0a FF 7e</RawStatus></body></html>")).ValueOrFailure();
            Assert.Equal(new byte[] { 0x1B, 0x04, 0x05, 0x53, 0x00, 0x0A, 0xFF, 0x7E }, bytes);

            // A page that ends without its closing html tag, before the trailing nulls.
            var unclosed = StatusPageDefinition.ParseContent(Response(
                "<html><body><RawStatus>1B 04 05</RawStatus></body>")).ValueOrFailure();
            Assert.Equal(new byte[] { 0x1B, 0x04, 0x05 }, unclosed);
        }

        [Fact]
        public async Task StatusPageSentInSeveralSegmentsIsReadWhole()
        {
            // Listens on loopback port 80, where the connection below is expected to ask for its
            // status page.
            var server = new TcpListener(IPAddress.Loopback, 80);
            server.Start();
            try
            {
                var serving = Task.Run(async () =>
                {
                    using var client = await server.AcceptTcpClientAsync();
                    client.NoDelay = true;
                    var stream = client.GetStream();
                    // The request is read once and then ignored.
                    await stream.ReadAsync(new byte[1024], 0, 1024);
                    var reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\n\r\n<html><body><RawStatus>1B 04 05 53 00 0a FF 7e</RawStatus></body></html>");
                    // With NoDelay on, writes of at most 10 bytes with 10 ms sleeps between them
                    // reach the reader in several pieces, which it has to join.
                    for (var i = 0; i < reply.Length; i += 10)
                    {
                        await stream.WriteAsync(reply, i, System.Math.Min(10, reply.Length - i));
                        Thread.Sleep(10);
                    }
                });
                var connection = new TcpCalviTiaPI(new SimpleIpConnectionInfo(IPAddress.Loopback, new NullTracer()), new NullTracer());
                var status = await connection.ReadStatusOutputAsync(1024);
                Assert.Equal(new byte[] { 0x1B, 0x04, 0x05, 0x53, 0x00, 0x0A, 0xFF, 0x7E }, status.Fold(issue => null, bytes => bytes));
                // Awaiting the serving task surfaces any exception from the listener side.
                await serving;
            }
            finally
            {
                // Stopping in finally frees the port even when an assert fails.
                server.Stop();
            }
        }
    }
}
