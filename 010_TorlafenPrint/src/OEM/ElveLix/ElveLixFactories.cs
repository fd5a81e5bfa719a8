/*
 * Provides device factories for the two ElveLix models. Each is typed with the status, command and
 * contract types of its printer family and given an explicit constructor delegate.
 */
namespace Torlafen.Print.OEM.ElveLix
{
    using global::Torlafen.Print.Printers.LX610Definitions;
    using global::Torlafen.Print.PrinterDefinitions.LX610;
    using global::Torlafen.Print.PrinterDefinitions.LX910;
    using global::Torlafen.Print.Printers.LX910Definitions;
    using global::Torlafen.Print.Registration.DeviceFactory;

    public class ElveLixFactories : ReflectionSwitcher<ElveLixDevices, IDeviceFactory>, IElvelixSwitcher<IDeviceFactory>
    {        
        /// <summary>
        /// IColor200 uses the LX910 types. The delegate forwards the factory's four arguments in
        /// order to the IColor200 constructor, so it compiles only while that constructor accepts
        /// them in that order.
        /// </summary>
        public IDeviceFactory IColor200 { get; } = new StructStatusPrinterFactory<IColor200, LX910Status, LX910ByteCommand, StatusContractLX910>
        {
            Constructor = (a, b, c, d) => new IColor200(a, b, c, d)
        };
        

        /// <summary>
        /// IColor250 uses the LX610 types instead, with the same forwarding delegate.
        /// </summary>
        public IDeviceFactory IColor250 { get; } = new StructStatusPrinterFactory<IColor250, LX610Status, LX610ByteCommand, StatusContractLX610>
        {
            Constructor = (a, b, c, d) => new IColor250(a,b,c,d)
        };

    }
}
