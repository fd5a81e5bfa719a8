/*
 * Single-byte system mode options that combine bit by bit; the highest bit, 0x80, has no named
 * flag.
 */
using System;
namespace Torlafen.Print
{
    [Flags]
    internal enum SystemModeFlags_LX610 : byte
    {
        CutterSystem = 0x01,
        NoUnpresentAfterCut = 0x02,
        EnableLidSwitch = 0x04,
        EnableEndOfRollDetection = 0x08,
        InitFeedOnPOR = 0x10,
        DoCutOnFirstTOFEdge = 0x20,
        DoExtendedPresentOnCoverOpen = 0x40,
    }
}
