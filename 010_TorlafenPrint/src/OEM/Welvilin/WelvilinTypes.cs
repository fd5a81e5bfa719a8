
/*
 * Maps the Welvilin CLPv8 model to its CLPv8 implementing class.
 */
namespace Torlafen.Print.OEM.Welvilin
{

    public class WelvilinTypes : ReflectionSwitcher<WelvilinDevices, System.Type>, IWelvilinSwitcher<System.Type>
    {
        public System.Type CLPv8 { get; } = typeof(CLPv8);
    }
}
