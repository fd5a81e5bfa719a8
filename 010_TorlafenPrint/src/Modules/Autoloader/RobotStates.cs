/*
 * Byte-backed; a zero byte or default value reads as Busy, not Idle.
 */
namespace Torlafen.Print.Modules.Autoloader
{
    public enum RobotStates : byte
    {
        Busy = 0,
        Paused = 1,
        Disconnected = 2,
        Unknown = 3,
        Idle = 4
    }
}
