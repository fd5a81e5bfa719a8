using Optional.Unsafe;
using Torlafen.Print;
using Torlafen.Print.OEM;
using Torlafen.Print.PrinterDefinitions.SlideEvo;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.StatusParsing;
using Xunit;

namespace Torlafen.Tests.Print.Core
{
    public class RegistrationTests
    {
        private static UsbDeviceIdentifier Torlafen(string pid) => new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString(pid));

        [Fact]
        public void RegistrationIsFoundByDriverNameAndByVidPid()
        {
            var registry = new ConstructorRegistry(new FactoryBuilder(RegisteredSwitches.Instance).GetAll<TorlafenDevices>());

            var byDriver = registry.GetRegistrationByDriver("color label 500").ValueOrFailure();
            Assert.Same(byDriver, registry.GetRegistrationByVidPid(Torlafen("0032")).ValueOrFailure());
            Assert.IsType<SubTypedDeviceFactory<LX500Printer>>(byDriver);

            var slideEvo = registry.GetRegistrationByVidPid(Torlafen("0049")).ValueOrFailure();
            Assert.Same(slideEvo, registry.GetRegistrationByDriver("Slide EVO").ValueOrFailure());
            var slideEvoFactory = Assert.IsType<StructStatusPrinterFactory<SlideEvoPrinter, SlideEvoStatus, SlideEvoByteCommand, StatusContract_SlideEvo>>(slideEvo);
            Assert.IsType<LegacyStatusPacket.Parser>(slideEvoFactory.PacketParser);

            Assert.False(registry.GetRegistrationByDriver("Color Label 9999").HasValue);
            Assert.False(registry.IsVidPidRegistered(Torlafen("0099")));
            Assert.False(registry.IsVidPidRegistered(new UsbDeviceIdentifier(RegistryId.FromString("1234"), RegistryId.FromString("0032"))));
        }
    }
}
