namespace Torlafen.Print.OEM.Syranex
{

    public class SyranexPlugAndPlayIds : ReflectionSwitcher<SyranexDevices, UsbDeviceIdentifier>, ISyranexSwitcher<UsbDeviceIdentifier>
    {
        public static UsbDeviceIdentifier SyranexPnP(string pid)
        {
            return new UsbDeviceIdentifier(RegistryId.FromString("0E2E"), RegistryId.FromString(pid));
        }

        /// <summary>
        /// Gets the Plug and Play IDs that identify a J2000 printer.
        /// </summary>
        public UsbDeviceIdentifier J2000 { get; } = SyranexPnP("0104");

        /// <summary>
        /// Gets the Plug and Play IDs that identify a J4000 printer.
        /// </summary>
        public UsbDeviceIdentifier J4000 { get; } = SyranexPnP("00FF");
    }
}
