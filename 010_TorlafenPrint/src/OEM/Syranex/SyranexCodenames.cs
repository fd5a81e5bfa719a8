namespace Torlafen.Print.OEM.Syranex
{
    using global::Torlafen.OEMSet.José;
    using global::Torlafen.OEMSet.José.Syranex;
    using J4000;

    internal class SyranexCodenames : ReflectionSwitcher<SyranexDevices, string>, ISyranexSwitcher<string>
    {
        public string J2000 { get; } = "J2000";

        public string J4000 { get; } = nameof(J4000);
    }
}
