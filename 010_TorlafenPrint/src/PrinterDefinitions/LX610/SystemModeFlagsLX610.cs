/*
 * One-byte flag set matching the SystemMode field of LX610Status; all eight bits are named, so any
 * byte value is a combination of members.
 */
namespace Torlafen.Print.PrinterDefinitions.LX610
{
    using System;

    [Flags]
    public enum SystemModeFlagsLX610 : byte
    {
        CutterSystem = 1 << 0,
        FeedPrintLength = 1 << 1,
        AbortCutOnCoverOpen = 1 << 2,
        SideCutEnabled = 1 << 3,
        PresentBeforeEveryCut = 1 << 4,
        DoNotCutFirstTOF = 1 << 5,
        StopPrintOnInkLowError = 1 << 6,
        SuppressAlignmentNeededFlag = 1 << 7,
    }
}
