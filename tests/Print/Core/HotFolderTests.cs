/*
 * Runs a hot folder end to end. A LoopbackPrinter serves a TCP printer. A
 * HotFolderConnectionServer polls a folder on that printer's behalf. A connector factory named
 * "OtherApp" sends a command and reads the status through the folder. Then the test checks that
 * the client's directory goes away once the factory is disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Connections.HotFolder;
using Torlafen.Stubs;
using Xunit;

namespace Torlafen.Tests.Print.Core
{
    public class HotFolderTests
    {
        [Fact]
        public async Task HotFolderClientSendsCommandsToTheServedTcpPrinterAndReadsItsStatus()
        {
            using var folder = new TempFolder();
            var trace = new Tracer();
            var device = new LoopbackPrinter("LX500");
            // Started before the printer is looked up, and stopped in the finally block even if an
            // assert fails.
            device.Start();
            try
            {
                var printer = await TcpPrinterTests.RefreshLoopbackPrinter();
                var root = new HotFolderRootDirectory(folder.Path);
                using var server = new HotFolderConnectionServer(printer, printer.InteractionInterface, HotFolderDeviceDirectory.FromRoot(root, printer), trace)
                {
                    PollingInterval = TimeSpan.FromMilliseconds(20)
                };
                server.Start();

                using var clients = new HotFolderConnectorFactory(root, "OtherApp", trace);
                var connection = clients.GetDeviceConnectors().Single().Connection;
                var command = new byte[] { 0x1B, 0x04, 0x05, 0x00, 0x00, 0x00, 0x00, 0x24 };
                // Sending is retried through Poll because the server may not be answering the
                // folder yet; the loop ends at the first result whose IsYes is false.
                Assert.True(await Poll.Until(async () => !(await connection.SendCommandBytesAsync(command)).IsYes));
                // Confirms that the exact command bytes reached the device.
                Assert.True(await Poll.Until(() => device.Commands.Any(sent => sent.Bytes.SequenceEqual(command))));

                // The status is refreshed on the server side first, so the client's read through
                // the folder should return the device's current status frame.
                Assert.True(await printer.UpdateStatusAsync());
                var status = await connection.ReadStatusOutputAsync(1024);
                // An issue folds to null, so a failed read shows up as a mismatch.
                Assert.Equal(device.StatusFrame(), status.Fold(issue => null, bytes => bytes));

                var clientDirectory = Path.Combine(server.DeviceDirectory.Location, "OtherApp");
                Assert.True(Directory.Exists(clientDirectory));
                clients.Dispose();
                // The directory is expected to go once the factory is disposed; Poll allows for
                // the delay.
                Assert.True(await Poll.Until(() => !Directory.Exists(clientDirectory)));
            }
            finally
            {
                device.Stop();
            }
        }
    }
}
