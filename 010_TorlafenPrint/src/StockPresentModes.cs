/*
 * Byte flags with one bit for each present or cut behavior, combined with |. For example,
 * EnableCutter | PresentAfterNoActivity is 0x80 | 0x01 = 0x81. NonPresentMode is 0, meaning no bit
 * is set.
 */
using System;
namespace Torlafen.Print
{
    [Flags]
    public enum StockPresentModes : byte
    {
        NonPresentMode = 0x00,
        PresentAfterNoActivity = 0x01,
        PresentBetweenEveryLabel = 0x02,
        CutAfterEveryPrintNoPresent = 0x04,
        WaitForFeedButtonAfterPresent = 0x08,
        PresentOnFeedButtonPressed = 0x10,
        FeedLengthOfLabelAfterPresent = 0x20,
        PresentOnCount = 0x40,
        EnableCutter = 0x80,
    }
}
