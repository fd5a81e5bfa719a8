/*
 * Maps each supported model to a USB identifier: a vendor ID shared by every model, a
 * model-specific product ID, and, for Freddie and FreddieDebug only, an endpoint. Every identifier
 * is built through GetTorlafen from strings passed to RegistryId.FromString.
 */
using Torlafen.Print.OEM;

namespace Torlafen.Print
{
    public class TorlafenPlugAndPlayId : ReflectionSwitcher<TorlafenDevices, UsbDeviceIdentifier>, ITorlafenModelSwitch<UsbDeviceIdentifier>
    {
        /// <summary>
        /// This is expression-bodied, so unlike the get-only properties below it builds a new
        /// identifier on every read. It shares Freddie's product ID and differs from it only in the
        /// endpoint string.
        /// </summary>
        public UsbDeviceIdentifier FreddieDebug => GetTorlafen("8001", "02");

        /// <summary>
        /// Returns the LX500 value, so RX500 and LX500 have the same USB identifier and cannot be
        /// told apart by it alone.
        /// </summary>
        public UsbDeviceIdentifier RX500 => LX500;

        public UsbDeviceIdentifier SignatureAutoloader { get; } = null;

        public UsbDeviceIdentifier SignatureAutoloaderEVO { get; } = null;

        /// <summary>
        /// When no endpoint is given, the identifier receives a null RegistryId? instead of a
        /// parsed value; the vendor string is the same for every model.
        /// </summary>
        private static UsbDeviceIdentifier GetTorlafen(string pid, string endpoint = null) =>
            new UsbDeviceIdentifier(
                RegistryId.FromString("0F25"),
                RegistryId.FromString(pid),
                endpoint == null ? default(RegistryId?) : RegistryId.FromString(endpoint));

        public UsbDeviceIdentifier Catalyst { get; } = GetTorlafen("0046");

        public UsbDeviceIdentifier DateCoder { get; } = GetTorlafen("0051");

        public UsbDeviceIdentifier Eddie { get; } = GetTorlafen("0044");

        public UsbDeviceIdentifier Freddie { get; } = GetTorlafen("8001", "00");

        public UsbDeviceIdentifier IP60 { get; } = GetTorlafen("0039");

        public UsbDeviceIdentifier LX3000 { get; } = GetTorlafen("0047");

        public UsbDeviceIdentifier LX500 { get; } = GetTorlafen("0032");

        public UsbDeviceIdentifier LX520 { get; } = GetTorlafen("0052");

        public UsbDeviceIdentifier LX600 { get; } = GetTorlafen("0043");

        public UsbDeviceIdentifier LX610 { get; } = GetTorlafen("0040");

        public UsbDeviceIdentifier LX910 { get; } = GetTorlafen("0037");

        public UsbDeviceIdentifier SignatureCassette { get; } = GetTorlafen("0029");

        public UsbDeviceIdentifier SignatureCassetteEVO { get; } = GetTorlafen("0048");

        public UsbDeviceIdentifier SignatureSlide { get; } = GetTorlafen("0028");

        public UsbDeviceIdentifier SignatureSlideEVO { get; } = GetTorlafen("0049");
    }
}
