/*
 * End-to-end tests against a LoopbackPrinter on 127.0.0.1. One test runs the example program and
 * checks both its console output and the raw commands the device received. The other builds the
 * printer through the registered factories and checks its HTTP request order and its network
 * settings. Each test starts the device first and stops it in a finally block, so a failed
 * assertion does not leave it running.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Optional.Unsafe;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Connections.TcpPrinter;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Stubs;
using Xunit;

namespace Torlafen.Tests.Print.Core
{
    public class TcpPrinterTests
    {
        [Fact]
        public async Task ExampleReadsTheLoopbackPrinterSendsAPrintChangesItsPrintSpeedAndWritesItsDescription()
        {
            // ModelNumber 10 set here is what the example later prints as "Model number 10".
            var device = new LoopbackPrinter("LX500").Set("ModelNumber", "10").Set("LogIDCart1", "84");
            var output = new StringWriter();
            // The current writer is kept so the finally block can put it back; without that, later
            // tests in the same process would keep writing into this StringWriter.
            var console = Console.Out;
            device.Start();
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, await Examples.Program.Main(new[] { "127.0.0.1", "print=Align", "speed=6", "description=Line 4" }));
            }
            finally
            {
                Console.SetOut(console);
                device.Stop();
            }

            var text = output.ToString();
            Assert.Contains("LX500 at TCP/IP: 127.0.0.1: Idle, online: True", text);
            Assert.Contains("Model number 10, 0 prints", text);
            Assert.Contains("Firmware: 1.0 01/15/2024", text);
            Assert.Contains("Errors: none", text);
            Assert.Contains("Align print sent: True", text);
            Assert.Contains("Print speed set to 6: True", text);
            Assert.Contains("Description: LX500 on loopback", text);
            // The description appears twice: "LX500 on loopback" is the value before the write,
            // and the output must end with the new value.
            Assert.EndsWith("Description: Line 4" + Environment.NewLine, text);
            // The Lotus cartridge's align print, SP22 (print speed) as a system-page write, then the info page as a flash store.
            Assert.StartsWith("Placeholder for the maintenance print Lotus_Align.prn", Encoding.ASCII.GetString(device.Commands[0].Bytes));
            // The last byte equals the low byte of the sum of the bytes before it: 27+4+0+22+1+6+0
            // = 60 = 0x3C.
            Assert.Equal(new byte[] { 0x1B, 0x04, 0x00, 22, 1, 6, 0, 0x3C }, device.Commands[1].Bytes);
            // Only the four-byte prefix is fixed here; the stored Description checked next shows
            // the effect of the write.
            Assert.Equal(new byte[] { 0x1B, 0x04, 0x11, 0x02 }, device.Commands[2].Bytes.Take(4).ToArray());
            Assert.Equal("Line 4", device.Description);
        }

        [Fact]
        public async Task EvoPrinterReadsAndWritesItsInfoPageAsAFlashPageOverHttp()
        {
            var device = new LoopbackPrinter("SignatureSlideEVO", infoPage: 4);
            device.Start();
            try
            {
                var printer = await RefreshLoopbackPrinter();
                Assert.True(printer.IsOnline);
                Assert.Equal("SignatureSlideEVO on loopback", (await printer.DeviceInfo.GetDescriptionAsync()).Text);
                // The refresh reads /info and /status once each and flash page 4 twice; page 4 is
                // the infoPage given to the LoopbackPrinter.
                Assert.Equal(new[] { "/info", "/status", "/Flash4", "/Flash4" }, device.Requests.ToArray());

                // The network settings, from the flash page and from /info, before and after the SDK writes a static address.
                var network = ((IHaveNetworkConnection)printer).NetworkSettings;
                // This is a second reader that fetches the info page straight from the device, so
                // the network settings are checked both through the printer's module and directly.
                var info = new TcpCalviTiaPI(new SimpleIpConnectionInfo(IPAddress.Loopback, new NullTracer()), new NullTracer());
                var dynamic = new NetworkConfiguration(DhcpModes.DynamicIp, IPAddress.Loopback, null, null);
                Assert.Equal(dynamic, await network.GetNetworkConfiguration(false));
                Assert.Equal(dynamic, (await info.TryGetInfoPageAsync()).ValueOrFailure().NetworkConfiguration);
                var fixedAddress = new NetworkConfiguration(DhcpModes.StaticIp, IPAddress.Parse("127.0.0.5"), IPAddress.Parse("255.0.0.0"), IPAddress.Loopback);
                // After the set, both paths must return the static address, mask and gateway. The
                // direct reader is a separate object, so this shows the write reached the device.
                Assert.True(await network.SetNetworkConfiguration(fixedAddress, false));
                Assert.Equal(fixedAddress, await network.GetNetworkConfiguration(false));
                Assert.Equal(fixedAddress, (await info.TryGetInfoPageAsync()).ValueOrFailure().NetworkConfiguration);
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>The printer at 127.0.0.1, from Torlafen's registrations, as the example finds it.</summary>
        internal static Task<ITorlafenPrinter> RefreshLoopbackPrinter()
        {
            // CreateSubKey opens the print-queue key or creates it when it is absent, and the
            // handle is closed at once; the ?. covers a null return.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers")?.Close();
            // Builds a collection from the TorlafenDevices registrations with network printers
            // enabled, then refreshes the TCP printer at 127.0.0.1.
            return PrinterCollection.Builder.FromRegistrations(new FactoryBuilder(Torlafen.Print.OEM.RegisteredSwitches.Instance)
                .GetAll<TorlafenDevices>()).EnableNetworkPrinters().Build().RefreshTcpPrinter(IPAddress.Loopback);
        }
    }
}
