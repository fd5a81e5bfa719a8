namespace Torlafen.Print.OEM.Syranex
{
    using global::Torlafen.Print.OEM.J4000Definitions;
    using global::Torlafen.Print.PrinterDefinitions.LX500;
    using global::Torlafen.Print.Printers.LX500Definitions;
    using global::Torlafen.Print.Registration.DeviceFactory;

    internal class SyranexFactories : ReflectionSwitcher<SyranexDevices, IDeviceFactory>, ISyranexSwitcher<IDeviceFactory>
    {
        /// <summary>
        /// Gets the IDeviceFactory used to construct a J2000 printer instance.
        /// </summary>
        public IDeviceFactory J2000 { get; } = new StructStatusPrinterFactory<J2000, LX500Status, LX500ByteCommand, StatusContractLX500>();

        /// <summary>
        /// Gets the IDeviceFactory used to construct a J4000 printer instance.
        /// </summary>
        public IDeviceFactory J4000 { get; } = new StructStatusPrinterFactory<J4000, J4000Status, J4000ByteCommand, J4000Contract>();
    }
}
