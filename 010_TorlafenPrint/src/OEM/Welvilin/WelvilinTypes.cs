using Torlafen.OEMSet.José.Welvilin;

namespace Torlafen.Print.OEM.Welvilin
{
    using global::Torlafen.OEMSet.José;

    public class WelvilinTypes : ReflectionSwitcher<WelvilinDevices, System.Type>, IWelvilinSwitcher<System.Type>
    {
        public System.Type CLPv8 { get; } = typeof(CLPv8);
    }
}
