using System.Linq;
using System.Threading.Tasks;
using Optional.Unsafe;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Cache;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.PrinterDefinitions.SlideEvo;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.StatusParsing;
using Xunit;

namespace Torlafen.Tests.Print.Core
{
    public class StatusTests
    {
        private static readonly ITrace Trace = new Tracer();

        // No print queue state: PrintQueueState.Empty() needs System.Printing, which Mono lacks.
        private static StateCache<PrintQueueState> EmptyQueue() => new StateCache<PrintQueueState>(true);

        [Fact]
        public async Task StandardFrameIsReadIntoTheLX500StatusWithBigEndianCounters()
        {
            var device = new StandInDevice(StandInDevice.LX500Frame());
            var iface = new ManagedInterfaceFactory().ManageStruct<LX500Status, LX500ByteCommand>(
                device, new StateCache<LX500Status>(true), new StatusContractLX500(), Trace, EmptyQueue());

            Assert.True(await iface.UpdateStatusAsync());

            var status = iface.GetCachedStatus();
            Assert.Equal('S', status.RecordType);
            Assert.Equal(10, status.ModelNumber);
            Assert.Equal('I', status.SystemStatus);
            Assert.Equal(300, status.FactoryTOFOffset);
            Assert.Equal(123456u, status.TotalPrints);
            Assert.True(iface.IsOnline);
            Assert.Equal(SystemStatus.Idle, iface.CurrentState);
            Assert.True(iface.CanSendCommands);
        }

        [Fact]
        public async Task LegacyFrameIsReadIntoTheSlideEvoStatusThroughTheParserItsFactorySets()
        {
            var factory = (StructStatusPrinterFactory<SlideEvoPrinter, SlideEvoStatus, SlideEvoByteCommand, StatusContract_SlideEvo>)
                new TorlafenDeviceFactories().SignatureSlideEVO;
            var frame = StandInDevice.LegacyFrame(216,
                (4, new[] { (byte)'S' }), (44, new byte[] { 0x02, 0x10 }), (96, new[] { (byte)'I' }),
                (104, new byte[] { 0x00, 0x00, 0x30, 0x39 }));
            var iface = new ManagedInterfaceFactory().ManageStruct<SlideEvoStatus, SlideEvoByteCommand>(
                new StandInDevice(frame), new StateCache<SlideEvoStatus>(true), new StatusContract_SlideEvo(), Trace, EmptyQueue(),
                factory.PacketParser);

            Assert.True(await iface.UpdateStatusAsync());

            var status = iface.GetCachedStatus();
            Assert.Equal('S', status.RecordType);
            Assert.Equal(0x0210, status.HeadResistance);
            Assert.Equal(12345u, status.TotalNumberOfSlidesPrinted);
            Assert.Equal(SystemStatus.Idle, iface.CurrentState);
        }

        [Fact]
        public void StandardFrameChecksumCoversBytesOneToNMinusOne()
        {
            var parser = new StandardStatusPacket.Parser();
            var frame = StandInDevice.LX500Frame();
            Assert.NotEqual(0, frame[126]);

            var packet = parser.ParseBytes(frame, out var evaluated);
            Assert.True(packet.HasValue);
            Assert.Equal(128, evaluated);
            Assert.Equal(frame, packet.ValueOrFailure().ToArray());

            var wrongChecksum = (byte[])frame.Clone();
            wrongChecksum[126]++;
            Assert.Equal(ByteReadingIssues.ValidationFailed, parser.ParseBytes(wrongChecksum, out _).Match(_ => default, issue => issue));

            var wrongEnd = (byte[])frame.Clone();
            wrongEnd[127] = 0x05;
            Assert.Equal(ByteReadingIssues.ValidationFailed, parser.ParseBytes(wrongEnd, out _).Match(_ => default, issue => issue));
        }
    }
}
