/*
 * Maps the two Syranex models to their classes. The class is internal, so outside code reaches it
 * only through SyranexSet.
 */
namespace Torlafen.Print.OEM.Syranex
{

    internal class SyranexConcreteTypes : ReflectionSwitcher<SyranexDevices, System.Type>, ISyranexSwitcher<System.Type>
    {
        public System.Type J2000 { get; } = typeof(J2000);

        public System.Type J4000 { get; } = typeof(J4000);
    }
}
