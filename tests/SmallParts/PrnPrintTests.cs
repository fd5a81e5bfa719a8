using System.IO;
using System.Threading.Tasks;
using Torlafen.Print;
using Torlafen.Print.PRN;
using Torlafen.Print.PrinterDefinitions.Catalyst;
using Torlafen.Print.PrinterDefinitions.Eddie;
using Torlafen.Print.PrinterDefinitions.LX610;
using Torlafen.Print.Printers.EddieDefinitions;
using Torlafen.Print.Printers.LX610Definitions;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Stubs;
using Torlafen.Tests.Print;
using Xunit;

namespace Torlafen.Tests.SmallParts
{
    public class PrnPrintTests
    {
        /// <summary>
        /// The cartridge ID byte is written as decimal text for the loopback printer's
        /// CartridgeType field.
        /// </summary>
        private static readonly string JunoColor = $"{(byte)LogicalCartridgeID.CartridgeJunoColor}";

        private static readonly TorlafenDeviceFactories Factories = new TorlafenDeviceFactories();

        private static byte[] ResourceBytes(string name)
        {
            // Resources are named by the PRN.Files folder prefix plus the file name, so each
            // expected payload is the exact file the print should send.
            using var resource = typeof(PrnPrint).Assembly.GetManifestResourceStream("Torlafen.Print.PRN.Files." + name);
            using var copy = new MemoryStream();
            resource.CopyTo(copy);
            return copy.ToArray();
        }

        /// <summary>
        /// The cast gives ConnectAsync the concrete struct-status factory, so it returns a typed
        /// Catalyst rather than a general printer.
        /// </summary>
        private static Task<Catalyst> CatalystOn(DeviceStandIn device) =>
            device.ConnectAsync((StructStatusPrinterFactory<Catalyst, CatalystStatus, CatalystByteCommand, StatusContract_Catalyst>)Factories.Catalyst);

        private static Task<Eddie> EddieOn(DeviceStandIn device) =>
            device.ConnectAsync((StructStatusPrinterFactory<Eddie, EddieStatus, EddieByteCommand, StatusContractEddie>)Factories.Eddie);

        private static Task<LX610> LX610On(DeviceStandIn device) =>
            device.ConnectAsync((StructStatusPrinterFactory<LX610, LX610Status, LX610ByteCommand, StatusContractLX610>)Factories.LX610);

        [Fact]
        public async Task CleanPrintSendsTheEddiePurgeToTheEddieAndRefusesACatalyst()
        {
            var device = new DeviceStandIn();
            var print = CleanPrint.Create(await EddieOn(device));

            Assert.True(await print.SendPrnFileAsync(true));

            Assert.Equal(new[] { ResourceBytes("Eddie_CleanPrint.prn") }, device.Sent);
            // Print size is measured in inches; the clean print is 3 in wide.
            Assert.Equal(3, print.GetPrintSize().Width.Inches, 3);
            Assert.Null(CleanPrint.Create(await CatalystOn(new DeviceStandIn())));
        }

        [Fact]
        public async Task AlignPrintSendsTheFileOfTheInstalledCartridgeBrandAndNothingWithoutACartridge()
        {
            var device = new DeviceStandIn(new LoopbackPrinter("LX610").Set("CartridgeType", JunoColor).StatusFrame());
            var print = AlignPrint.Create(await LX610On(device));

            Assert.True(await print.SendPrnFileAsync(true));

            Assert.Equal(new[] { ResourceBytes("Juno_Align.prn") }, device.Sent);
            Assert.Equal(3, print.GetPrintSize().Height.Inches, 3);
            // Without a CartridgeType in the status, the LX610 still gets an AlignPrint, but it
            // cannot send.
            Assert.False(AlignPrint.Create(await LX610On(new DeviceStandIn())).CanSend());
            Assert.Null(AlignPrint.Create(await CatalystOn(new DeviceStandIn())));
        }

        [Fact]
        public async Task TestOffsetsPrintSendsTheModelsOffsetFileTheLX500sByCartridgeBrandAndRefusesAnEddie()
        {
            var catalystDevice = new DeviceStandIn();
            var lx610Device = new DeviceStandIn();
            // The LX500 picks its offset file from cartridge slot 1, and a Lotus cartridge there
            // selects the Lotus file.
            var lx500Device = new DeviceStandIn(new LoopbackPrinter("LX500").Set("LogIDCart1", $"{(byte)LogicalCartridgeID.CartridgeLotusColor}").StatusFrame());

            Assert.True(await TestOffsetsPrint.Create(await CatalystOn(catalystDevice)).SendPrnFileAsync(true));
            Assert.True(await TestOffsetsPrint.Create(await LX610On(lx610Device)).SendPrnFileAsync(true));
            Assert.True(await TestOffsetsPrint.Create(await lx500Device.ConnectAsync(DeviceStandIn.LX500Factory)).SendPrnFileAsync(true));

            Assert.Equal(new[] { ResourceBytes("Catalyst_OffsetPrint.prn") }, catalystDevice.Sent);
            Assert.Equal(new[] { ResourceBytes("Juno_OffsetPrint_RightJustify.prn") }, lx610Device.Sent);
            Assert.Equal(new[] { ResourceBytes("Lotus_OffsetPrint.prn") }, lx500Device.Sent);
            Assert.False(TestOffsetsPrint.Create(await new DeviceStandIn().ConnectAsync(DeviceStandIn.LX500Factory)).CanSend());
            Assert.Null(TestOffsetsPrint.Create(await EddieOn(new DeviceStandIn())));
        }

        [Fact]
        public async Task XyCutPositionAndPressureTestPrintsSendTheirTestsToCatalystAndLX610AndRefuseAnEddie()
        {
            var catalystDevice = new DeviceStandIn();
            var lx610Device = new DeviceStandIn();

            Assert.True(await XyCutPositionTestPrint.Create(await CatalystOn(catalystDevice)).SendPrnFileAsync(true));
            Assert.True(await XyCutPositionTestPrint.Create(await LX610On(lx610Device)).SendPrnFileAsync(true));
            Assert.True(await XyCutPressureTestPrint.Create(await LX610On(lx610Device)).SendPrnFileAsync(true));

            Assert.Equal(new[] { ResourceBytes("Catalyst_XyCutPosition.prn") }, catalystDevice.Sent);
            Assert.Equal(new[] { ResourceBytes("Juno_XyCutPosition.PLT"), ResourceBytes("Juno_XyCutPressure.PLT") }, lx610Device.Sent);
            Assert.Null(XyCutPositionTestPrint.Create(await EddieOn(new DeviceStandIn())));
        }

        [Fact]
        public async Task StatusCheckedSendGoesOnlyToAnIdlePrinter()
        {
            var busy = new DeviceStandIn(new LoopbackPrinter("LX610").Set("SystemStatus", "B").StatusFrame());
            var silent = new DeviceStandIn();
            var idle = new DeviceStandIn(new LoopbackPrinter("LX610").StatusFrame());

            // A busy status B, no status at all, and the default idle frame give refused, refused
            // and sent, in that order.
            Assert.False(await XyCutPositionTestPrint.Create(await LX610On(busy)).SendPrnFileAsync(false));
            Assert.False(await XyCutPositionTestPrint.Create(await LX610On(silent)).SendPrnFileAsync(false));
            Assert.True(await XyCutPositionTestPrint.Create(await LX610On(idle)).SendPrnFileAsync(false));

            Assert.Empty(busy.Sent);
            Assert.Empty(silent.Sent);
            Assert.Single(idle.Sent);
        }
    }
}
