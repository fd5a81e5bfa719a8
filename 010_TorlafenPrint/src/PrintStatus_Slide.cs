using System;

namespace Torlafen.Print
{
    /// <summary>
    /// Signature series Status bits
    /// </summary>
    [Flags]
    public enum PrintStatus_Slide : int
    {
        ReadyForNextPrint = 0x0_0000,
        Busy = 0x0_0080,
    }
}
