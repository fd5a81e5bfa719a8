/*
 * Status bit flags, with 0x08 unassigned. Unknown is 0, the value when no bit is set. Because
 * HasFlag(Unknown) is true for every value, check for Unknown with == instead.
 */
using System;

namespace Torlafen.Print
{
    [Flags]
    public enum SystemStatus
    {
        Idle = 0x01,
        Busy = 0x02,
        Printing = 0x04,
        Paused = 0x10,
        PowerUpCycle = 0x20,
        Offline = 0x40,
        CoverOpen = 0x80,
        PreparingPrint = 0x100,
        Cutting = 0x200,
        Unknown = 0x00,
    }
}
