/*
 * Single-byte presentation and cutter options that combine bit by bit; NoChange sets all eight
 * bits, so it equals every other flag combined.
 */
using System;
namespace Torlafen.Print
{
    [Flags]
    internal enum PresentMode_LX910 : byte
    {
        NonPresentMode = 0,
        PresentAfterNoActivity = 1,
        PresentBetweenEveryLabel = 2,
        CutAfterEveryPrintNoPresent = 4,
        WaitForFeedButtonAfterPresent = 8,
        PresentOnFeedButtonPressed = 16,
        FeedLengthOfLabelAfterPresent = 32,
        PresentOnCount = 64,
        EnableCutter = 128,
        NoChange = 0xFF
    }
}
