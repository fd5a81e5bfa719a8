using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Print.Modules;
using Torlafen.Print.OEM.DrariLio;
using Torlafen.Print.OEM.ElveLix;
using Torlafen.Print.OEM.Sakura;
using Torlafen.Print.OEM.Syranex;
using Torlafen.Print.OEM.Torlafen;
using Torlafen.Print.OEM.Welvilin;
using Torlafen.Print.Registration.DeviceFactory;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// The model switches of every <see cref="IOemSwitcherSet{TEnum}"/>, joined so a
    /// value can be looked up by any OEM's device id.
    /// </summary>
    public class RegisteredSwitches
    {
        public static RegisteredSwitches Instance { get; } = new RegisteredSwitches()
            .AddSet(new TorlafenSet())
            .AddSet(new SakuraSet())
            .AddSet(new SyranexSet())
            .AddSet(new DrariLioSet())
            .AddSet(new ElveLixSet())
            .AddSet(new WelvilinSet());

        public RegisteredSwitchCollection<string> CodeNames { get; } = new RegisteredSwitchCollection<string>();

        public RegisteredSwitchCollection<IDriverInfo> Drivers { get; } = new RegisteredSwitchCollection<IDriverInfo>();

        public RegisteredSwitchCollection<IDeviceFactory> Factories { get; } = new RegisteredSwitchCollection<IDeviceFactory>();

        public RegisteredSwitchCollection<UsbDeviceIdentifier> PlugAndPlayIds { get; } = new RegisteredSwitchCollection<UsbDeviceIdentifier>();

        public RegisteredSwitches AddSet<TEnum>(IOemSwitcherSet<TEnum> set)
            where TEnum : Enum
        {
            CodeNames.Add(set.CodeNames);
            Drivers.Add(set.Drivers);
            Factories.Add(set.Factories);
            PlugAndPlayIds.Add(set.PlugAndPlayIds);
            return this;
        }
    }

    /// <summary>
    /// One kind of value (code name, driver, factory...) over the switches of several OEMs.
    /// </summary>
    public class RegisteredSwitchCollection<TValue>
    {
        private List<Func<IDeviceId, (bool Found, TValue Value)>> Getters { get; } = new List<Func<IDeviceId, (bool, TValue)>>();

        private List<Func<IEnumerable<(Enum Model, TValue Value)>>> Enumerators { get; } = new List<Func<IEnumerable<(Enum, TValue)>>>();

        public void Add<TEnum>(IModelSwitch<TEnum, TValue> modelSwitch)
            where TEnum : Enum
        {
            Getters.Add(id => modelSwitch.DoesDeviceMatch(id) ? (true, modelSwitch.GetValue(id)) : (false, default));
            Enumerators.Add(() => Enum.GetValues(typeof(TEnum)).Cast<TEnum>()
                .Select(e => ((Enum)e, modelSwitch.GetValue(e.WrapId()))));
        }

        /// <summary>
        /// The value of the model the id names, or the default when no OEM knows the id.
        /// </summary>
        public TValue GetModelValue(IDeviceId deviceId)
        {
            foreach (var getter in Getters)
            {
                var (found, value) = getter(deviceId);
                if (found) return value;
            }
            return default;
        }

        /// <summary>
        /// The first model (enum value) whose value equals the given one, or null.
        /// </summary>
        public Enum MatchValue(TValue value) =>
            Enumerators.SelectMany(e => e())
                .Where(m => m.Value != null && m.Value.Equals(value))
                .Select(m => m.Model)
                .FirstOrDefault();
    }
}
