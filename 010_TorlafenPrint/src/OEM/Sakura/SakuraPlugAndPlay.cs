/*
 * Lists the USB ids for each Sakura model. All three use vendor 0F25, so they differ only by
 * product id: 0029 for the cassette, 0048 for the Evo cassette and 0028 for the slide printer.
 */
namespace Torlafen.Print.OEM.Sakura
{

    public class SakuraPlugAndPlay : ReflectionSwitcher<SakuraDevices, UsbDeviceIdentifier>, ISakuraSwitcher<UsbDeviceIdentifier>
    {
        public UsbDeviceIdentifier SmartWriteCassette { get; } = new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString("0029"));

        public UsbDeviceIdentifier SmartWriteCassetteEvo { get; } = new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString("0048"));

        public UsbDeviceIdentifier SmartWriteSlide { get; } = new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString("0028"));
    }
}
