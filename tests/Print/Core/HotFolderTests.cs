using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Cache;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.Mock;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.Connections.HotFolder;
using Xunit;

namespace Torlafen.Tests.Print.Core
{
    public class HotFolderTests
    {
        private static async Task<bool> Eventually(Func<Task<bool>> condition)
        {
            for (var i = 0; i < 250; i++)
            {
                if (await condition()) return true;
                await Task.Delay(20);
            }
            return false;
        }

        [Fact]
        public async Task HotFolderClientSendsCommandsToTheServedDeviceAndReadsItsStatus()
        {
            using var folder = new TempFolder();
            var trace = new Tracer();
            var device = new StandInDevice(StandInDevice.LX500Frame());
            var iface = new ManagedInterfaceFactory().ManageStruct<LX500Status, LX500ByteCommand>(
                device, new StateCache<LX500Status>(true), new StatusContractLX500(), trace, new StateCache<PrintQueueState>(true));
            Assert.True(await iface.UpdateStatusAsync());
            var printer = new FakeTorlafenPrinter("LX500 on USB", iface);
            var root = new HotFolderRootDirectory(folder.Path);
            using var server = new HotFolderConnectionServer(printer, printer.InteractionInterface, HotFolderDeviceDirectory.FromRoot(root, printer), trace)
            {
                PollingInterval = TimeSpan.FromMilliseconds(20)
            };
            server.Start();

            using var clients = new HotFolderConnectorFactory(root, "OtherApp", trace);
            var connection = clients.GetDeviceConnectors().Single().Connection;
            var command = new byte[] { 0x1B, 0x04, 0x05, 0x00, 0x00, 0x00, 0x00, 0x24 };
            Assert.True(await Eventually(async () => !(await connection.SendCommandBytesAsync(command)).IsYes));
            Assert.True(await Eventually(() => Task.FromResult(device.Sent.Any(sent => sent.SequenceEqual(command)))));

            Assert.True(await iface.UpdateStatusAsync());
            var status = await connection.ReadStatusOutputAsync(1024);
            Assert.Equal(StandInDevice.LX500Frame(), status.Fold(issue => null, bytes => bytes));

            var clientDirectory = Path.Combine(server.DeviceDirectory.Location, "OtherApp");
            Assert.True(Directory.Exists(clientDirectory));
            clients.Dispose();
            Assert.True(await Eventually(() => Task.FromResult(!Directory.Exists(clientDirectory))));
        }
    }
}
