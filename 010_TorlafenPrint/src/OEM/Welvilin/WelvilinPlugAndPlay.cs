/*
 * Gives the USB ids for CLPv8: vendor 0F25, shared with other OEM tables, and product 0046.
 */
namespace Torlafen.Print.OEM.Welvilin
{

    public class WelvilinPlugAndPlay : ReflectionSwitcher<WelvilinDevices, UsbDeviceIdentifier>, IWelvilinSwitcher<UsbDeviceIdentifier>
    {
        public UsbDeviceIdentifier CLPv8 { get; } = new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString("0046"));
    }
}
