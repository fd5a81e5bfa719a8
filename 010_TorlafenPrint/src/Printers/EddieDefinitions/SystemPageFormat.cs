/*
 * Numbers the entries of a system page format as byte enum values, with each member's number
 * written in the comment above it.
 */
namespace Torlafen.Print.Printers.EddieDefinitions
{
    /// <summary>
    /// A member without an explicit value takes the previous value plus one: CookieTopOfForm
    /// follows Reserved0 = 0 and becomes 1, and UserTrayRotation follows Reserved15 = 15 and
    /// becomes 16. The explicit assignments, such as Reserved19 = 19 and InkLowLevel1 = 41, reset
    /// the count so later members match their comments. Adding or removing a member between two
    /// explicit ones shifts every implicit value after it.
    /// </summary>
    internal enum SystemPageFormat : byte
    {
        // 0
        Reserved0 = 0b0000_0000,
        // 1
        CookieTopOfForm,
        // 3
        CookieTopOfFormHorizontalDistance = 3,//3
        // 5, Reserved
        Reserved5 = 5,
        // 7
        FactoryTrayRotation = 7,
        // 9, Reserved
        Reserved9 = 9,
        //11, Reserved
        Reserved11 = 11,
        //13
        UserCookieTopOfForm = 13,
        //14
        UserCookieTopOfFormHorizontalOffset,
        //15, Reserved
        Reserved15 = 15,
        //16
        UserTrayRotation,
        //17
        PenCapTimer,
        //19, Reserved
        Reserved19 = 19,
        //20
        PenIdleMaintenanceTimer,
        //21
        FeedForwardLimit,
        //22
        FeedPrintLimit,
        //23
        FeedReverseLimit,
        //24
        AllowedOemPenId,
        //26
        PositionsOnRotationTray = 26,
        //27
        SystemMode,
        //28
        CookieTrayLiftAdder,
        //29
        UserCookiePauseCount,
        //30, Reserved
        Reserved30,
        //31
        NumberOfLabelsPerPenWipe,
        //32, Reserved
        Reserved32 = 32,
        //33, Reserved
        Reserved33,
        //34
        HorizontalEdgeScanEnable,
        //35
        FanOntime,
        //36
        PrintFeedRateAdjustment,
        // 37
        CabinetLedControl,
        //38
        PageLengthVerticalFeedAdjustment,
        //39
        InkLowLevel0,
        //41
        InkLowLevel1 = 41,
        //43
        InkLowLevel2 = 43,
        //45
        InkLowLevel3 = 45,
        //47, Reserved
        Reserved47 = 47,
        // 48
        LedCabinetBlueIntensity,
        // 49
        LedCabinetGreenIntensity,
        // 50
        LedPowerIntensity,
        // 51
        LedPauseIntensity,
    }
}
