using System;
using Torlafen.Print.Modules;
using Torlafen.Print.Registration.DeviceFactory;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// Groups the model switches that map the devices of one OEM to their code names,
    /// concrete types, drivers, factories and plug and play ids.
    /// </summary>
    /// <typeparam name="TEnum"></typeparam>
    public interface IOemSwitcherSet<TEnum>
    {
        IModelSwitch<TEnum, string> CodeNames { get; }

        IModelSwitch<TEnum, Type> ConcreteTypes { get; }

        IModelSwitch<TEnum, IDriverInfo> Drivers { get; }

        IModelSwitch<TEnum, IDeviceFactory> Factories { get; }

        IModelSwitch<TEnum, UsbDeviceIdentifier> PlugAndPlayIds { get; }
    }
}
