/*
 * Gives each entry of a system page format an explicit byte value, written in hex, with its
 * decimal number in the comment above.
 */
namespace Torlafen.Print.Printers.IP60Definitions
{
    /// <summary>
    /// Every member has an explicit value, so members can be reordered or inserted without shifting
    /// any other value. The hex and decimal forms agree; for example, 0x1b is 27 and 0x2d is 45.
    /// </summary>
    internal enum SystemPageFormat : byte
    {
        /** 0 */
        ReservedByteOffset = 0x00,

        /** 1 */
        FactoryTofOffset = 0x01,

        /** 3 */
        FactoryHorizontalOffset = 0x03,

        /** 5 */
        FactoryPresentOffset = 0x05,

        /** 7 */
        FactoryCutterOffset = 0x07,

        /** 9 */
        PenChangePositionOffset = 0x09,

        /** 11 */
        HorizontalEdgeScanOffset = 0x0b,

        /** 13 */
        UserTofOffset = 0x0d,

        /** 14 */
        UserHorizontalOffset = 0x0e,

        /** 15 */
        UserPresentOffset = 0x0f,

        /** 16 */
        UserCutterOffset = 0x10,

        /** 17 */
        PenCapTimer = 0x11,

        /** 19 */
        PresentTime = 0x13,

        /** 20 */
        PenIdleMaintenanceTimerOffset = 0x14,

        /** 21 */
        FeedForwardSpeedLimit = 0x15,

        /** 22  */
        FeedPrintSpeedLimit = 0x16,

        /** 23 */
        FeedReverseSpeedLimit = 0x17,

        /** 24 */
        OemIDForPensAllowedOffset = 0x18,

        /** 26 */
        PresentCount = 0x1a,

        /** 27 */
        SystemModeControlOffset = 0x1b,

        /** 28 */
        CutterMarginForOverBleed = 0x1c,

        /** 29 */
        HorizontalEdgeSkipCount = 0x1d,

        /** 30 */
        MaximumLabelLengthForTOFSearchOffset = 0x1e,

        /** 31 */
        NumLabelsPerPenWipeOffset = 0x1f,

        /** 32 */
        PresentMode = 0x20,

        /** 33 */
        TOFMode = 0x21,

        /** 34 */
        HorizontalLabelEdgeScanEnable = 0x22,

        /** 35 */
        FanOnTime = 0x23,

        /** 36 */
        PrintFeedRateAdjustment = 0x24,

        /** 37 */
        PaperoutcheckDistance = 0x25,

        /** 38 */
        PageLengthVerticalFeedAdjustment = 0x26,

        // 39, 41, 43, 45    Bytes    Ink Low Level 0, 1, 2, 3
        InkLowLevel0 = 0x27,
        /// <summary>
        /// The level entries step by two from 0x27: 0x29 is 41, 0x2b is 43 and 0x2d is 45. This
        /// leaves 40, 42, 44 and 46 without a member.
        /// </summary>
        InkLowLevel1 = 0x29,
        InkLowLevel2 = 0x2b,
        InkLowLevel3 = 0x2d,

        // 47    Byte     Dry Time (seconds)
        DryTime = 0x2f,

        // 48    Byte     Roll pull speed (Action F)
        RollPullSpeed = 0x30,

        // 49   64    Byte     Reserved area for future expansion
        ReservedArea = 0x31
    }
}
