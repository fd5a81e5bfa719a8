/*
 * Gives the Syranex code names. nameof(J4000) yields "J4000", the same form as the J2000 literal.
 */
namespace Torlafen.Print.OEM.Syranex
{

    internal class SyranexCodenames : ReflectionSwitcher<SyranexDevices, string>, ISyranexSwitcher<string>
    {
        public string J2000 { get; } = "J2000";

        public string J4000 { get; } = nameof(J4000);
    }
}
