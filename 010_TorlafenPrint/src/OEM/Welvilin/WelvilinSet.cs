/*
 * Publishes the Welvilin lookup tables through IOemSwitcherSet<WelvilinDevices>, each created once
 * when the set is built. The concrete-type table here is the WelvilinTypes class, not a
 * ConcreteTypes-named class as in the other OEM folders.
 */
using System;
using Torlafen.Print.Modules;
using Torlafen.Print.Registration.DeviceFactory;

namespace Torlafen.Print.OEM.Welvilin
{
    public class WelvilinSet : IOemSwitcherSet<WelvilinDevices>
    {
        public IModelSwitch<WelvilinDevices, string> CodeNames { get; } = new WelvilinCodeNames();

        public IModelSwitch<WelvilinDevices, System.Type> ConcreteTypes { get; } = new WelvilinTypes();

        public IModelSwitch<WelvilinDevices, IDriverInfo> Drivers { get; } = new WelvilinDrivers();

        public IModelSwitch<WelvilinDevices, IDeviceFactory> Factories { get; } = new WelvilinFactories();

        public IModelSwitch<WelvilinDevices, UsbDeviceIdentifier> PlugAndPlayIds { get; } = new WelvilinPlugAndPlay();
    }
}
