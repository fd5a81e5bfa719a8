namespace Torlafen.Print.OEM.Syranex
{
    using global::Torlafen.OEMSet.José;
    using global::Torlafen.OEMSet.José.Syranex;
    using global::Torlafen.Print.OEM.J4000;

    internal class SyranexConcreteTypes : ReflectionSwitcher<SyranexDevices, System.Type>, ISyranexSwitcher<System.Type>
    {
        public System.Type J2000 { get; } = typeof(J2000);

        public System.Type J4000 { get; } = typeof(J4000);
    }
}
