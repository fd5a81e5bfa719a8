/*
 * Small shared enums; MoveDirection values are signed steps, Up being -1 and Down 1, unlike
 * Direction's default values of 0 and 1.
 */
namespace Torlafen.Common
{
    internal enum Direction
    {
        Up,
        Down
    }

    public enum MoveDirection
    {
        Up = -1,
        Down = 1
    }
}

namespace Torlafen.Print.Connection
{
    public enum ReceiveResult {
        Success,
        Offline,
        Fail
    }

    internal enum MutexMode {
        Read,
        Write
    }
}
