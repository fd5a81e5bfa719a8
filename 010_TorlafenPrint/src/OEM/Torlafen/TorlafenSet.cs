
/*
 * Exposes the Torlafen lookup tables through IOemSwitcherSet<TorlafenDevices>.
 */
namespace Torlafen.Print.OEM.Torlafen
{
    using Modules;
    using Registration;
    using Registration.DeviceFactory;    

    public class TorlafenSet : IOemSwitcherSet<TorlafenDevices>
    {
        /// <summary>
        /// Unlike the other OEM sets, these properties are expression-bodied, so every read builds
        /// a new table object and two reads never return the same instance.
        /// </summary>
        public IModelSwitch<TorlafenDevices, string> CodeNames => new TorlafenCodeNames();
        public IModelSwitch<TorlafenDevices, System.Type> ConcreteTypes => new TorlafenConcreteTypes();
        public IModelSwitch<TorlafenDevices, IDriverInfo> Drivers => new TorlafenDrivers();
        public IModelSwitch<TorlafenDevices, IDeviceFactory> Factories => new TorlafenDeviceFactories();
        public IModelSwitch<TorlafenDevices, UsbDeviceIdentifier> PlugAndPlayIds => new TorlafenPlugAndPlayId();
    }
}
