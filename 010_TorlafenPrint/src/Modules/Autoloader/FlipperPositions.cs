/*
 * Byte-backed, so a member casts to the byte RotateFlipperTo takes; Home is the default.
 */
namespace Torlafen.Print.Modules.Autoloader
{
    public enum FlipperPositions : byte
    {
        Home = 0,
        Degree90 = 1,
        Degree95 = 2
    }
}
