/*
 * Internal one-byte flag set for pen state; bits 4 to 6 keep placeholder names, and bit 7 is Busy.
 */
namespace Torlafen.Print.PrinterDefinitions.LX610
{
    using System;

    [Flags]
    internal enum PenStatusLX610 : byte
    {
        PenIn_NoPen = 1 << 0,
        PenCapped = 1 << 1,
        PenInInstallPosition = 1 << 2,
        PenDetectedAndGood = 1 << 3,
        b4 = 1 << 4,
        b5 = 1 << 5,
        b6 = 1 << 6,
        Busy = 1 << 7,
    }
}
