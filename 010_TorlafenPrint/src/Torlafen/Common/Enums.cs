namespace Torlafen.Common
{
    internal enum AggregatorState
    {
        AllChangesSaved,
        Editing,
        UnexpectedError,
        WaitUntilExecuteAvailable,
        ActionFailed
    }

    internal enum AvailColors
    {
        Black,
        Cyan,
        Magenta,
        Yellow,
        Red,
        Green,
        Purple,
        Transparent
    }

    internal enum Direction
    {
        Up,
        Down
    }

    internal enum MoveDirection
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
