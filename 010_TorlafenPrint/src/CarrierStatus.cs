using System;

namespace Torlafen.Print
{
    /// <summary>
    /// Bit fields for 4th Byte Status from GetCarrierStatus()
    /// </summary>
    [Flags]
    public enum CarrierStatus : byte
    {
        PenInNoPen = 0b0000_0001,
        PenCapped = 0b0000_0010,
        PenInInstallPosition = 0b0000_0100,
        PenDetectedAndGood = 0b0000_1000,
        Busy = 0b1000_0000,
    }
}
