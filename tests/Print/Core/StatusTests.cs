using System.Threading.Tasks;
using Torlafen.Print;
using Torlafen.Print.PrinterDefinitions.SlideEvo;
using Torlafen.Print.Registration.DeviceFactory;
using Xunit;

namespace Torlafen.Tests.Print.Core
{
    public class StatusTests
    {
        [Fact]
        public async Task LegacyFrameIsReadIntoTheSlideEvoStatusThroughTheParserItsFactorySets()
        {
            var factory = (StructStatusPrinterFactory<SlideEvoPrinter, SlideEvoStatus, SlideEvoByteCommand, StatusContract_SlideEvo>)
                new TorlafenDeviceFactories().SignatureSlideEVO;
            var frame = new StatusFrame<SlideEvoStatus>()
                .Set("RecordType", 'S').Set("HeadResistance", 0x0210, 2).Set("SystemStatus", 'I').Set("TotalNumberOfSlidesPrinted", 12345, 4)
                .Legacy();

            var printer = await new DeviceStandIn(frame).ConnectAsync(factory);

            var status = printer.DeviceInterface.GetCachedStatus();
            Assert.Equal('S', status.RecordType);
            Assert.Equal(0x0210, status.HeadResistance);
            Assert.Equal(12345u, status.TotalNumberOfSlidesPrinted);
            Assert.Equal(SystemStatus.Idle, printer.CurrentState);
        }
    }
}
