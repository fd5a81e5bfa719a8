using System;

namespace Torlafen.Print.Printers.EddieDefinitions
{
    // 8 bits: Flags for system mode bits

    [Flags]
    internal enum SystemModeFlags : byte
    {
        // bit 0
        SkipTopOfCookieScan = 0b0000_0001,
        // bit 1
        InitializeCarouselPositionAfterPowerReset = 0b0000_0010,
        // bit 2
        DisableCarouselForManualLoading = 0b0000_0100,
        // bit 3
        DoFullAreaScanForTopOfCookie = 0b0000_1000,
        // bit 4
        b4 = 0b0001_0000,
        // bit 5
        AssumeCarouselPositionOnPower = 0b0010_0000,
        // bit 6
        StopPrintOnInkLow = 0b0100_0000,
        // bit 7
        SuppressAlignmentNeededFlag = 0b1000_0000
    }
}
