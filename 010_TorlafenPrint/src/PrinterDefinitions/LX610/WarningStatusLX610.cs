/*
 * One-byte flags for LX610Status.WarningStatus; only bits 0 and 1 are named.
 */
namespace Torlafen.Print.PrinterDefinitions.LX610
{
    using System;

    [Flags]
    public enum WarningStatusLX610 : byte
    {
        InkIsLow = 1 << 0,
        MediaChipNotPresent = 1 << 1,
    }
}
