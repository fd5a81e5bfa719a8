using System.IO;
using System.Threading.Tasks;
using Torlafen.Print;
using Torlafen.Print.PRN;
using Torlafen.Print.PrinterDefinitions.Catalyst;
using Torlafen.Print.PrinterDefinitions.Eddie;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.PrinterDefinitions.LX610;
using Torlafen.Print.Printers.EddieDefinitions;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.Printers.LX610Definitions;
using Torlafen.Print.Registration.DeviceFactory;
using Xunit;

namespace Torlafen.Tests.SmallParts
{
    public class PrnPrintTests
    {
        private const byte JunoColor = (byte)LogicalCartridgeID.CartridgeJunoColor;

        private static readonly TorlafenDeviceFactories Factories = new TorlafenDeviceFactories();

        private static byte[] ResourceBytes(string name)
        {
            using var resource = typeof(PrnPrint).Assembly.GetManifestResourceStream("Torlafen.Print.PRN.Files." + name);
            using var copy = new MemoryStream();
            resource.CopyTo(copy);
            return copy.ToArray();
        }

        private static Catalyst CatalystOn(RecordingConnection connection) =>
            RealPrinter.Connect<Catalyst, CatalystStatus, CatalystByteCommand, StatusContract_Catalyst>(Factories.Catalyst, connection);

        private static Eddie EddieOn(RecordingConnection connection) =>
            RealPrinter.Connect<Eddie, EddieStatus, EddieByteCommand, StatusContractEddie>(Factories.Eddie, connection);

        private static LX610 LX610On(RecordingConnection connection) =>
            RealPrinter.Connect<LX610, LX610Status, LX610ByteCommand, StatusContractLX610>(Factories.LX610, connection);

        [Fact]
        public async Task CleanPrintSendsTheEddiePurgeToTheEddieAndRefusesACatalyst()
        {
            var connection = new RecordingConnection();
            var print = CleanPrint.Create(EddieOn(connection));

            Assert.True(await print.SendPrnFileAsync(true));

            Assert.Equal(new[] { ResourceBytes("Eddie_CleanPrint.prn") }, connection.Streams);
            Assert.Equal(3, print.GetPrintSize().Width.Inches, 3);
            Assert.Null(CleanPrint.Create(CatalystOn(new RecordingConnection())));
        }

        [Fact]
        public async Task AlignPrintSendsTheFileOfTheInstalledCartridgeBrandAndNothingWithoutACartridge()
        {
            var connection = new RecordingConnection { Status = RecordingConnection.StatusOf<LX610Status>(("SystemStatus", (byte)'I'), ("CartridgeType", JunoColor)) };
            var print = AlignPrint.Create(LX610On(connection));

            Assert.True(await print.SendPrnFileAsync(true));

            Assert.Equal(new[] { ResourceBytes("Juno_Align.prn") }, connection.Streams);
            Assert.Equal(3, print.GetPrintSize().Height.Inches, 3);
            Assert.False(AlignPrint.Create(LX610On(new RecordingConnection())).CanSend());
            Assert.Null(AlignPrint.Create(CatalystOn(new RecordingConnection())));
        }

        [Fact]
        public async Task TestOffsetsPrintSendsTheModelsOffsetFileAndRefusesAnEddie()
        {
            var catalystConnection = new RecordingConnection();
            var lx610Connection = new RecordingConnection();

            Assert.True(await TestOffsetsPrint.Create(CatalystOn(catalystConnection)).SendPrnFileAsync(true));
            Assert.True(await TestOffsetsPrint.Create(LX610On(lx610Connection)).SendPrnFileAsync(true));

            Assert.Equal(new[] { ResourceBytes("Catalyst_OffsetPrint.prn") }, catalystConnection.Streams);
            Assert.Equal(new[] { ResourceBytes("Juno_OffsetPrint_RightJustify.prn") }, lx610Connection.Streams);
            Assert.Null(TestOffsetsPrint.Create(EddieOn(new RecordingConnection())));
        }

        [Fact]
        public async Task TestOffsetsPrintPicksTheLX500FileByCartridgeBrandAndNoneWithoutACartridge()
        {
            var connection = new RecordingConnection { Status = RecordingConnection.StatusOf<LX500Status>(("SystemStatus", (byte)'I'), ("LogIDCart1", (byte)LogicalCartridgeID.CartridgeLotusColor)) };
            // Factories.LX500 is wrapped for the RX500 subtype; this is the factory it wraps.
            var factory = new StructStatusPrinterFactory<LX500Printer, LX500Status, LX500ByteCommand, StatusContractLX500> { Constructor = (a, b, c, d) => new LX500Printer(a, b, c, d) };
            var lx500 = RealPrinter.Connect<LX500Printer, LX500Status, LX500ByteCommand, StatusContractLX500>(factory, connection);

            Assert.True(await TestOffsetsPrint.Create(lx500).SendPrnFileAsync(true));

            Assert.Equal(new[] { ResourceBytes("Lotus_OffsetPrint.prn") }, connection.Streams);
            Assert.False(TestOffsetsPrint.Create(RealPrinter.Connect<LX500Printer, LX500Status, LX500ByteCommand, StatusContractLX500>(factory, new RecordingConnection())).CanSend());
        }

        [Fact]
        public async Task XyCutPositionTestPrintSendsThePositionTestToCatalystAndLX610AndRefusesAnEddie()
        {
            var catalystConnection = new RecordingConnection();
            var lx610Connection = new RecordingConnection();

            Assert.True(await XyCutPositionTestPrint.Create(CatalystOn(catalystConnection)).SendPrnFileAsync(true));
            Assert.True(await XyCutPositionTestPrint.Create(LX610On(lx610Connection)).SendPrnFileAsync(true));

            Assert.Equal(new[] { ResourceBytes("Catalyst_XyCutPosition.prn") }, catalystConnection.Streams);
            Assert.Equal(new[] { ResourceBytes("Juno_XyCutPosition.PLT") }, lx610Connection.Streams);
            Assert.Null(XyCutPositionTestPrint.Create(EddieOn(new RecordingConnection())));
        }

        [Fact]
        public async Task XyCutPressureTestPrintSendsThePressureTestToCatalystAndLX610AndRefusesAnEddie()
        {
            var catalystConnection = new RecordingConnection();
            var lx610Connection = new RecordingConnection();

            Assert.True(await XyCutPressureTestPrint.Create(CatalystOn(catalystConnection)).SendPrnFileAsync(true));
            Assert.True(await XyCutPressureTestPrint.Create(LX610On(lx610Connection)).SendPrnFileAsync(true));

            Assert.Equal(new[] { ResourceBytes("Catalyst_XyCutPressure.plt") }, catalystConnection.Streams);
            Assert.Equal(new[] { ResourceBytes("Juno_XyCutPressure.PLT") }, lx610Connection.Streams);
            Assert.Null(XyCutPressureTestPrint.Create(EddieOn(new RecordingConnection())));
        }

        [Fact]
        public async Task StatusCheckedSendGoesOnlyToAnIdlePrinter()
        {
            var busy = new RecordingConnection { Status = RecordingConnection.StatusOf<LX610Status>(("SystemStatus", (byte)'B')) };
            var silent = new RecordingConnection();
            var idle = new RecordingConnection { Status = RecordingConnection.StatusOf<LX610Status>(("SystemStatus", (byte)'I')) };

            Assert.False(await XyCutPositionTestPrint.Create(LX610On(busy)).SendPrnFileAsync(false));
            Assert.False(await XyCutPositionTestPrint.Create(LX610On(silent)).SendPrnFileAsync(false));
            Assert.True(await XyCutPositionTestPrint.Create(LX610On(idle)).SendPrnFileAsync(false));

            Assert.Empty(busy.Streams);
            Assert.Empty(silent.Streams);
            Assert.Single(idle.Streams);
        }
    }
}
