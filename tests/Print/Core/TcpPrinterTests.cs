using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Connections.TcpPrinter;
using Xunit;

namespace Torlafen.Tests.Print.Core
{
    public class TcpPrinterTests
    {
        // TcpCalviTiaPI has its ports fixed: pages over HTTP on 80, commands on 9100.
        private static TcpListener Listen(int port, Func<byte[], byte[]> answer, List<string> requests)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await listener.AcceptTcpClientAsync(); }
                    catch (Exception) { return; }
                    using (client)
                    using (var stream = client.GetStream())
                    {
                        var received = new MemoryStream();
                        var buffer = new byte[4096];
                        int read;
                        while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            received.Write(buffer, 0, read);
                            var reply = answer(received.ToArray());
                            if (reply == null) continue;
                            lock (requests) requests.Add(Encoding.ASCII.GetString(received.ToArray()));
                            await stream.WriteAsync(reply, 0, reply.Length);
                            break;
                        }
                        if (port == 9100) lock (requests) requests.Add(BitConverter.ToString(received.ToArray()));
                    }
                }
            });
            return listener;
        }

        private static byte[] Page(byte[] request)
        {
            var text = Encoding.ASCII.GetString(request);
            if (!text.EndsWith("\r\n\r\n")) return null;
            var body = text.StartsWith("GET /info ")
                ? "<html><body>Description: Line 2<br>Hostname: PTI-0001<br>MAC: ac:8b:9c:01:02:03<br>VID: 0x0F25 / 0x0049<br>" +
                  "Serial Num: SE000123<br>Static IP: <br>Dynamic IP: 127.0.0.1<br></body></html>"
                : "<html><body><RawStatus>" + BitConverter.ToString(DeviceStandIn.IdleLX500().Standard()).Replace('-', ' ') + "</RawStatus></body></html>";
            return Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\n\r\n" + body);
        }

        [Fact]
        public async Task TcpPrinterReadsItsPagesOverHttpAndWritesCommandsToPort9100()
        {
            var requests = new List<string>();
            var http = Listen(80, Page, requests);
            var raw = Listen(9100, _ => null, requests);
            try
            {
                var trace = new Tracer();
                var printer = new TcpCalviTiaPI(new SimpleIpConnectionInfo(IPAddress.Loopback, trace), trace);

                var info = (await printer.TryGetInfoPageAsync()).ValueOr((TcpInfoPage)null);
                Assert.Equal("SE000123", info.SerialNumber);
                Assert.True(printer.CheckFlashImplemented(2));
                Assert.False(printer.CheckFlashImplemented(5));

                var status = await printer.ReadStatusOutputAsync(1024);
                Assert.Equal(DeviceStandIn.IdleLX500().Standard(), status.Fold(issue => null, bytes => bytes));

                var command = new byte[] { 0x1B, 0x04, 0x05, 0x00, 0x00, 0x00, 0x00, 0x24 };
                Assert.False((await printer.SendCommandBytesAsync(command)).IsYes);
                await Poll.Until(() => requests.Count >= 3);

                Assert.Equal(new[] { "GET /info HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n", "GET /status HTTP/1.1\r\nHost: 127.0.0.1\r\n\r\n", "1B-04-05-00-00-00-00-24" },
                    requests.ToArray());
            }
            finally
            {
                http.Stop();
                raw.Stop();
            }
        }
    }
}
