/*
 * Gives the USB vendor and product id strings for each DrariLio model. Vendor 0F25 also appears in
 * the ElveLix, Sakura and Welvilin tables.
 */
namespace Torlafen.Print.OEM.DrariLio
{

    public class DrariLioPlugAndPlay : ReflectionSwitcher<DrariLioDevices, UsbDeviceIdentifier>, IDrariLioSwitcher<UsbDeviceIdentifier>
    {
        public UsbDeviceIdentifier CIJ4800 { get; } = new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString("0050"));
    }
}
