/*
 * Exposes the Sakura code names, concrete types, drivers, factories and USB ids through
 * IOemSwitcherSet<SakuraDevices>. Each table is created once per set instance and the same object
 * is returned on every read.
 */
namespace Torlafen.Print.OEM.Sakura
{
    using Registration.DeviceFactory;
    using Modules;

    public class SakuraSet : IOemSwitcherSet<SakuraDevices>
    {
        public IModelSwitch<SakuraDevices, string> CodeNames { get; } = new SakuraCodeNames();

        public IModelSwitch<SakuraDevices, System.Type> ConcreteTypes { get; } = new SakuraConcreteTypes();

        public IModelSwitch<SakuraDevices, IDriverInfo> Drivers { get; } = new SakuraDrivers();

        public IModelSwitch<SakuraDevices, IDeviceFactory> Factories { get; } = new SakuraFactories();

        public IModelSwitch<SakuraDevices, UsbDeviceIdentifier> PlugAndPlayIds { get; } = new SakuraPlugAndPlay();
    }
}
