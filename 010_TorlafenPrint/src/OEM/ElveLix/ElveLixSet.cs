/*
 * Exposes the ElveLix code names, concrete types, drivers, factories and USB ids through
 * IOemSwitcherSet<ElveLixDevices>. Each table is created once when the set is built and then
 * returned unchanged on every read.
 */
namespace Torlafen.Print.OEM.ElveLix
{
    using Modules;
    using Registration.DeviceFactory;

    public class ElveLixSet : IOemSwitcherSet<ElveLixDevices>
    {
        public IModelSwitch<ElveLixDevices, string> CodeNames { get; } = new ElveLixCodenames();

        public IModelSwitch<ElveLixDevices, System.Type> ConcreteTypes { get; } = new ElveLixConcreteTypes();
        public IModelSwitch<ElveLixDevices, IDriverInfo> Drivers { get; } = new ElveLixDrivers();

        public IModelSwitch<ElveLixDevices, IDeviceFactory> Factories { get; } = new ElveLixFactories();

        public IModelSwitch<ElveLixDevices, UsbDeviceIdentifier> PlugAndPlayIds { get; } = new ElveLixPlugAndPlay();
    }
}
