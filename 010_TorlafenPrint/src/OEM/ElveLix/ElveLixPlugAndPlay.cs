/*
 * Holds the USB ids for the ElveLix models. Both use vendor 0F25 and differ only in product id:
 * 0042 for IColor200 and 0045 for IColor250.
 */
namespace Torlafen.Print.OEM.ElveLix
{

    public class ElveLixPlugAndPlay : ReflectionSwitcher<ElveLixDevices, UsbDeviceIdentifier>, IElvelixSwitcher<UsbDeviceIdentifier>
    {
        public UsbDeviceIdentifier IColor200 { get; } = new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString("0042"));
        public UsbDeviceIdentifier IColor250 { get; } = new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString("0045"));
    }
}
