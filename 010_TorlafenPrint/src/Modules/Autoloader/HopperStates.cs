/*
 * Normal is 0 and the default; the other values are not contiguous.
 */
namespace Torlafen.Print.Modules.Autoloader
{
    public enum HopperStates
    {
        Normal = 0,
        Unknown = 100,
        Missing = 128
    }
}
