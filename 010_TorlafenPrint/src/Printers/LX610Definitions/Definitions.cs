/*
 * Declares the LX610 status and settings model: a packed, big-endian status record, and an
 * interface exposing it through fifteen shared status interfaces plus four typed values. It also
 * defines codes for cutter state, errors, job, media, pen, system mode, warnings and system
 * status. The record has the same field sizes and order as LX600Status, so both decode from the
 * same byte positions. The differences are that user and factory offsets are named MODE1 and MODE2
 * rather than by media kind, and flag fields use LX610 enums. The enums name raw bytes or
 * characters taken from the record, and the 24 error bits come from the three-byte ErrorFlag
 * array.
 */
using System;
using Torlafen.Print.Utilities;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Printers.LX610Definitions
{
    /// <summary>
    /// The enum is int-backed, and its values are character codes matching the record's
    /// CutterStatus char ('X' 88, 'I' 73, 'B' 66, 'C' 67), so a cast of that char names the state.
    /// </summary>
    internal enum CutterStatusLX610 : int
    {
        Uninitialized = 'X',
        IdlePosition = 'I',
        Busy = 'B',
        ClampedPosition = 'C'
    }

    /// <summary>
    /// Same bit assignment as ErrorFlagsLX600: bits 0 to 23, three bytes' worth, with b19–b21 as
    /// placeholders. Example: 0x20020 reads as MediaChipError | CutterError.
    /// </summary>
    [Flags]
    internal enum ErrorFlagsLX610 : int
    {
        None = 0x0,
        PaperOut = 0x1,
        InkLow = 0x2,
        TofEdgeSensingError = 0x4,
        InkEmpty = 0x8,
        CarrierStall = 0x10,
        CutterError = 0x20,
        PenTypeError = 0x40,
        FeedStall = 0x80,
        CarrierServoError = 0x100,
        CamLiftError = 0x200,
        PenDataError = 0x400,
        PrintImageOutOfBounds = 0x800,
        AmbientTempOutOfRange = 0x1000,
        PenShort = 0x2000,
        ModelNumberError = 0x4000,
        CoverIsOpen = 0x8000,
        StallDuringXYCutting = 0x10000,
        MediaChipError = 0x20000,
        PaperEdgeScanError = 0x40000,
        b19 = 0x80000,
        b20 = 0x100000,
        b21 = 0x200000,
        WiperError = 0x400000,
        STMicroSystemError = 0x800000
    }



    /// <summary>
    /// Adds IPaperChipStatus and IXyCutterStatus to the base interfaces that IStatusLX600 uses,
    /// fifteen in all.
    /// </summary>
    internal interface IStatusLX610 :
        IAlignmentStatus,
        IEdgeScanStatus,
        ICartridgeStatus,
        IDeviceInfoStatus,
        IFrhhStatus,
        IHC11Status,
        ILabelFeedStatus,
        ILoopUnwinderStatus,
        IPaperChipStatus,
        IProductionStatus,
        IStockFeedStatus,
        ISTM32Status,
        ITrackCutCount,
        IUsbSerialStatus,
        IXyCutterStatus
    {
        SystemModeFlagsLX610 SystemMode { get; }
        ErrorFlagsLX610 ErrorFlags { get; }
        SystemStatus_LX610 SystemStatus { get; }
        MediaStatusLX610 MediaStatus { get; }
    }

    /// <summary>
    /// Same bits as JobStatusLX600. Example: 0x09 reads as FirstCutPerformed | EndOfRollDetected.
    /// </summary>
    [Flags]
    internal enum JobStatusLX610 : byte
    {
        FirstCutPerformed = 0x01,
        b1 = 0x02,
        b2 = 0x04,
        EndOfRollDetected = 0x08,
        JobBusy = 0x10,
        b5 = 0x20,
        b6 = 0x40,
        JobPrinting = 0x80,
    };

    /// <summary>
    /// Each char marshals as one byte under the default Ansi character set, so SystemMode sits at
    /// 31. The four signed user offsets follow at 32–35 and the four big-endian factory distances
    /// at 36–43, two bytes each.
    /// </summary>
    [Torlafen.Print.Utilities.Endian(Torlafen.Print.Utilities.Endianness.BigEndian, typeof(UInt16), typeof(Int16), typeof(Int32), typeof(UInt32))]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    internal struct LX610Status
    {
        public readonly byte StartChar;
        public readonly byte NumMesgBytes;
        public readonly char RecordType;
        public readonly byte RecordNumber;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionDate;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] ChecksumFW;
        public readonly byte PGAVersion;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] USBSerialNum;
        public readonly byte ModelNumber;
        public readonly byte OEMID;
        /// <summary>
        /// The next eight fields sit, in order, where LX600Status has UserTOFOffset_NonContinuous,
        /// UserHorzOffset_ChippedMedia, UserCutterOffset_NonContinuous and
        /// UserCutterOffset_ContinuousMode. Its four factory distances follow in the same order.
        /// </summary>
        public readonly SystemModeFlagsLX610 SystemMode;

        // USER OFFSET REGISTERS:
        public readonly sbyte MODE2_UserTOFOffset;
        public readonly sbyte MODE1_UserHorzOffset;
        public readonly sbyte MODE2_UserCutterOffset;
        public readonly sbyte MODE1_UserCutterOffset;

        // FACTORY OFFSET REGISTERS:
        public readonly UInt16 MODE2_FactoryTOFDistance;
        public readonly UInt16 MODE1_FactoryHorzDistance;
        public readonly UInt16 MODE2_FactoryCutterDistance;
        public readonly UInt16 MODE1_FactoryCutterDistance;

        public readonly byte TOFSensorCal;
        public readonly byte PaperOutCal;
        public readonly TopOfFormSensorMode TOFSensorMode;
        public readonly StockPresentMode PresentMode;
        public readonly byte PresentDelay;
        public readonly byte FeedSpeed;
        public readonly byte PrintSpeed;
        public readonly byte ReverseFeedSpeed;
        /// <summary>
        /// Filler bytes with no named value. Their SizeConst fixes the positions of every later
        /// field.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] Filler_1;
        public readonly byte AlignNeededCartridge;
        public readonly byte AlignColorNearBidi;
        public readonly byte AlignColorFarBidi;
        public readonly byte AlignBlackBidi;
        public readonly byte AlignSkew;
        public readonly UInt16 CartridgeOEMID;
        public readonly UInt16 CartridgeOEMIDAllowed;
        public readonly byte HorizontalScanEnabled;
        public readonly UInt16 HorizontalScanOffset;
        public readonly UInt16 ScannedHorizontalOffset;
        public readonly UInt16 CapTimer;
        public readonly byte PenIdleTime;
        public readonly byte PresentCount;
        public byte CutterMargin;
        public readonly byte MaxTOFSearchDistance;
        public readonly byte NumLabelsPerWipe;
        public readonly byte FanOnTime;
        public readonly sbyte XYAdjustment;
        public readonly sbyte UserXyAdjustment;
        public readonly byte Filler_2;
        public readonly sbyte PrintAdvanceCorrection;
        public readonly UInt16 STMicroFW;
        public readonly byte PaperOutDistance;
        public readonly byte EdgeScanLabels;
        public readonly sbyte PrintLengthCorrection;
        public readonly byte PaperOutCheckVoltage;
        public readonly byte KnifeCuttingPressure;
        public readonly sbyte KnifeRightToLeftPressureOffset;
        public readonly sbyte KnifeLeftToRightPressureOffset;
        public readonly sbyte KnifeforwardPressureOffset;
        public readonly sbyte KnifeReversePressureOffset;
        public readonly sbyte PlotToPrintHorizontalOffset;
        public readonly sbyte PlotToPrintVerticalOffset;
        public readonly byte ExtraLabelGapAdder;
        public readonly byte FeedRollSpeed;
        public readonly byte CutterFeedSpeed;
        public readonly byte CutterCarrierSpeed;
        public readonly byte KnifePressureOffsetCalibration;
        public readonly sbyte UserKnifePressureOffset;
        /// <summary>
        /// The MODE2 horizontal offset and distance sit where LX600Status has
        /// UserHorzOffset_UnChippedMedia and FactoryHorzDistance_UnChippedMedia, well after the
        /// other MODE1 and MODE2 values.
        /// </summary>
        public readonly sbyte MODE2_UserHorzOffset;
        public readonly UInt16 MODE2_FactoryHorzDistance;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly byte[] FillerA;
        /// <summary>
        /// Cast to SystemStatus_LX610 to name the state. That enum has no member for 'P', so a 'P'
        /// here casts to a value for which Enum.IsDefined reports false.
        /// </summary>
        public readonly char SystemStatus;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlag;
        /// <summary>
        /// Holds one of the CutterStatusLX610 character codes.
        /// </summary>
        public readonly char CutterStatus;
        public readonly byte CartridgeType;
        public readonly CarrierStatus PenStatus;
        public readonly UInt16 CartridgeChanges;
        public readonly UInt16 MonoCartridgeChanges;
        public readonly UInt32 TotalPrints;
        public readonly UInt32 YellowSpits;
        public readonly UInt32 MagentaSpits;
        public readonly UInt32 CyanMonoSpits;
        public readonly byte AmbientTemp;
        public readonly byte HeadTemp;
        public readonly byte HeadTsrOffset;
        public readonly byte HeadTsrValue;
        public readonly byte CartridgeCurrent;
        public readonly MediaStatusLX610 MediaStatus;
        public readonly byte PaperOutSensorValue;
        public readonly byte TofSensorValue;
        public readonly byte TofSensorLow;
        public readonly byte TofSensorHigh;
        public readonly byte AASensorValue;
        public readonly byte AASensorCalibration;
        public readonly JobStatusLX610 JobStatus;
        public readonly byte AlignmentSensorCalibration;
        public readonly byte TestSpeedAverage;
        public readonly byte TestPwmNominal;
        public readonly byte TestPwmChange;
        public readonly UInt16 CarrierPosition;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] MediaID;
        public readonly WarningStatusLX610 WarningStatus;
        public readonly UInt32 TotalLinearInchesCut;
        public readonly UInt32 TotalLabelsCut;
        public readonly byte SolenoidCurrentValue;
        public readonly TopOfFormSensorMode SensorModeCurrentValue;
        /// <summary>
        /// uint and ushort alias UInt32 and UInt16, so they are big-endian too.
        /// </summary>
        public readonly uint TotalPizzaWheelCuts;
        public readonly ushort PizzaWheelCutsSinceReset;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 11)]
        public readonly byte[] FillerB;
        public readonly byte Stm32Spare;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDate;
        public readonly ushort Stm32FirmwareVersion;
        public readonly byte MediaPartNumber;
        /// <summary>
        /// Three raw bytes that the Endian attribute's integer types do not cover.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MediaLengthRemaining;
        public readonly UInt16 StartingMediaLength;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 26)]
        public readonly byte[] FillerSTMicro;
        public readonly byte Checksum;
        public readonly byte EndChar;
    }

    /// <summary>
    /// Same bits as MediaStatusLX600. NoStatus is zero and HasFlag(NoStatus) is always true, so
    /// compare it with equality.
    /// </summary>
    [Flags]
    internal enum MediaStatusLX610 : byte
    {
        NoStatus = 0,
        PaperIn = 0x01,
        AtTOFReadyForPrint = 0x02,
        TofCalibrated = 0x04,
        b3 = 0x08,
        b4 = 0x10,
        LabelEdgeFound = 0x20,
        TofOrPresentSystemBusy = 0x40,
        LabelPresented = 0x80
    };

    /// <summary>
    /// Pen flags, where bits 4 to 6 are placeholders. Example: 0x0A reads as PenCapped |
    /// PenDetectedAndGood.
    /// </summary>
    [Flags]
    internal enum PenStatusLX610 : byte
    {
        PenIn_NoPen = 0x01,
        PenCapped = 0x02,
        PenInInstallPosition = 0x04,
        PenDetectedAndGood = 0x08,
        b4 = 0x10,
        b5 = 0x20,
        b6 = 0x40,
        Busy = 0x80
    };

    /// <summary>
    /// All eight bits are named here, while SystemModeFlagsLX600 names five. 0x10 is
    /// PresentBeforeEveryCut here but InitFeedOnPOR on the LX600, so one model's mode byte cannot
    /// be decoded with the other's enum.
    /// </summary>
    [Flags]
    internal enum SystemModeFlagsLX610 : byte
    {
        CutterSystem = 0x01,
        FeedPrintLength = 0x02,
        AbortCutOnCoverOpen = 0x04,
        SideCutEnabled = 0x08,
        PresentBeforeEveryCut = 0x10,
        DoNotCutFirstTOF = 0x20,
        StopPrintOnInkLowError = 0x40,
        SuppressAlignmentNeededFlag = 0x80
    };

    /// <summary>
    /// Lowercase 'p' (112) is PreparingPrint, and there is no Printing member.
    /// </summary>
    internal enum SystemStatus_LX610
    {
        Idle = 'I',
        Busy = 'B',
        CoverOpen = 'C',
        Paused = 'W',
        PowerUpCycle = 'X',
        PreparingPrint = 'p'
    }

    /// <summary>
    /// Two warning bits, so 0x3 means both are set.
    /// </summary>
    [Flags]
    internal enum WarningStatusLX610 : byte
    {
        InkIsLow = 0x1,
        MediaChipNotPresent = 0x2
    };
}
