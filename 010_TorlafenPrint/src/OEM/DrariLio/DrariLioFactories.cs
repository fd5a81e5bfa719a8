/*
 * Provides the device factory for each DrariLio model.
 */
namespace Torlafen.Print.OEM.DrariLio
{
    using global::Torlafen.Print.PrinterDefinitions.LX500;
    using global::Torlafen.Print.Printers.LX500Definitions;
    using global::Torlafen.Print.Registration.DeviceFactory;

    public class DrariLioFactories : ReflectionSwitcher<DrariLioDevices, IDeviceFactory>, IDrariLioSwitcher<IDeviceFactory>
    {
        /// <summary>
        /// Types the CIJ4800 factory with the LX500 status, byte command and contract types that
        /// its constructor takes. Unlike the ElveLix, Sakura and Welvilin factories, it sets no
        /// Constructor delegate.
        /// </summary>
        public IDeviceFactory CIJ4800 { get; } = new StructStatusPrinterFactory<CIJ4800, LX500Status, LX500ByteCommand, StatusContractLX500>();
    }
}
