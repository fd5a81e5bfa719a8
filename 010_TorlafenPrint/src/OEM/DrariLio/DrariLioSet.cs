
/*
 * Gathers the five DrariLio lookup tables behind IOemSwitcherSet<DrariLioDevices>: code names,
 * concrete types, drivers, factories and USB ids. Each table is created once per set instance, and
 * the same object is returned on every read.
 */
namespace Torlafen.Print.OEM.DrariLio
{
    using Modules;
    using Registration.DeviceFactory;

    public class DrariLioSet : IOemSwitcherSet<DrariLioDevices>
    {
        public IModelSwitch<DrariLioDevices, string> CodeNames { get; } = new DrariLioCodenames();
        public IModelSwitch<DrariLioDevices, System.Type> ConcreteTypes { get; } = new DrariLioConcreteTypes();

        public IModelSwitch<DrariLioDevices, IDriverInfo> Drivers { get; } = new DrariLioDrivers();
        public IModelSwitch<DrariLioDevices, IDeviceFactory> Factories { get; } = new DrariLioFactories();
        public IModelSwitch<DrariLioDevices, UsbDeviceIdentifier> PlugAndPlayIds { get; } = new DrariLioPlugAndPlay();
    }
}
