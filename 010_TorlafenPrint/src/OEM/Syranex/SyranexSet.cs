/*
 * Publishes the Syranex lookup tables through IOemSwitcherSet<SyranexDevices>. The code name, type
 * and factory tables are internal classes, so outside code sees them only through these public
 * IModelSwitch properties. Each table is created once per set instance.
 */
using Torlafen.Print.Modules;
using Torlafen.Print.Registration.DeviceFactory;

namespace Torlafen.Print.OEM.Syranex
{
    public class SyranexSet : IOemSwitcherSet<SyranexDevices>
    {
        public IModelSwitch<SyranexDevices, string> CodeNames { get; } = new SyranexCodenames();

        public IModelSwitch<SyranexDevices, System.Type> ConcreteTypes { get; } = new SyranexConcreteTypes();

        public IModelSwitch<SyranexDevices, IDriverInfo> Drivers { get; } = new SyranexDrivers();

        public IModelSwitch<SyranexDevices, IDeviceFactory> Factories { get; } = new SyranexFactories();

        public IModelSwitch<SyranexDevices, UsbDeviceIdentifier> PlugAndPlayIds { get; } = new SyranexPlugAndPlayIds();
    }
}
