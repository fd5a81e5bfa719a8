/*
 * Provides the CLPv8 factory, typed with the Catalyst status, command and contract types. Its
 * delegate forwards the four factory arguments in order to the CLPv8 constructor.
 */
namespace Torlafen.Print.OEM.Welvilin
{
    using global::Torlafen.Print.PrinterDefinitions.Catalyst;
    using global::Torlafen.Print.Registration.DeviceFactory;

    public class WelvilinFactories : ReflectionSwitcher<WelvilinDevices, IDeviceFactory>, IWelvilinSwitcher<IDeviceFactory>
    {
        public IDeviceFactory CLPv8 { get; } = new StructStatusPrinterFactory<CLPv8, CatalystStatus, CatalystByteCommand, StatusContract_Catalyst>
        {
            Constructor = (a, b, c, d) => new CLPv8(a, b, c, d)
        };
    }
}
