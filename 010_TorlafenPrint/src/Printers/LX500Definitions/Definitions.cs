/*
 * Defines the LX500's byte codes: bit masks for media state and system mode, single-value
 * selectors for media and print type, byte positions of the system page settings, and the system
 * status characters. The [Flags] enums are read bit by bit, so several members can be set at once.
 * The other enums hold exactly one value.
 */
using System;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Printers.LX500Definitions
{
    /// <summary>
    /// Bits combine, so a media status byte of 0x03 reads as PaperIn | PaperAtTOF.
    /// </summary>
    [Flags]
    internal enum MediaStatus : byte
    {
        NoStatus = 0,
        PaperIn = 0x01,
        PaperAtTOF = 0x02,
        TOFCalibrated = 0x04,
        PastPORHandling = 0x10,
        LabelEdgeFound = 0x20,
        TOFBusy = 0x40,
        PaperPresented = 0x80
    }

    internal enum MediaType : byte
    {
        RollStock = 0,
        Other = 1
    }

    internal enum PrintType : byte
    {
        NormalPrint = 1,
        AlignmentPrint = 8,
        NoChange = 0xFF
    }

    /// <summary>
    /// Bits combine, so a mode byte of 0x09 reads as CutterSystem | EnableEndOfRollDetection.
    /// </summary>
    [Flags]
    internal enum SystemModeFlags : byte
    {
        CutterSystem = 0x01,
        NoUnpresentAfterCut = 0x02,
        EnableLidSwitch  = 0x04,
        EnableEndOfRollDetection = 0x08,
        InitFeedOnPOR = 0x10,
        DoCutOnFirstTOFEdge = 0x20,
        DoExtendedPresentOnCoverOpen = 0x40,
        SuppressAlignmentNeededFlag = 0x80
    }

    /// <summary>
    /// Each member is a byte position in the system page, and the gap to the next member gives its
    /// width: FactoryTofOffset at 1 followed by 3 spans two bytes, while UserTofOffset at 13
    /// followed by 14 spans one.
    /// </summary>
    internal enum SystemPageFormat : byte
    {
        ReservedByteOffset              =  0,
        FactoryTofOffset                       =  1,
        FactoryHorizontalOffset     =  3,
        FactoryPresentOffset         =  5,
        FactoryCutterOffset           =  7,
        PenChangePositionOffset    =  9,
        HorizontalEdgeScanOffset  = 11,
        UserTofOffset                             = 13,
        UserHorizontalOffset             = 14,
        UserPresentOffset                 = 15,
        UserCutterOffset                   = 16,
        PenCapTimerOffset               = 17,
        PresentTimeOffset                      = 19,
        PenIdleMaintenanceTimerOffset= 20,
        FeedForwardSpeedLimitOffset = 21,
        FeedPrintSpeedLimitOffset = 22,
        FeedReverseSpeedLimit = 23,
        OemIDForPensAllowedOffset = 24,
        PresentCount = 26,
        SystemModeControlOffset = 27,
        EndOfRollCheckDistanceOffset = 28,
        MaximumLabelLengthForTOFSearchOffset = 30,
        NumLabelsPerPenWipeOffset = 31,
        RfidAntennaPosition = 32,
        RfidAntennaOffset = 34,
        RfidUnpresentDestination = 35
    }

    /// <summary>
    /// The enum is int-backed, and each value is a character code ('I' is 73), so a status
    /// character casts straight to it.
    /// </summary>
    internal enum SystemStatus_LX500
    {
        Idle = 'I', Busy = 'B', Printing = 'P', Paused = 'W', PowerUpCycle = 'X', Unknown = 'Y'
    }
}
