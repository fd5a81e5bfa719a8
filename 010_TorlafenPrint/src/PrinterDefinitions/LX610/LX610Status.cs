/*
 * Describes, field by field, the binary status record an LX610 printer returns, so its bytes map
 * onto this struct in declared order. Pack = 1 places each field directly after the one before it
 * with no padding, and each ByValArray fixes an inline array's byte count, so reordering, resizing
 * or inserting a field shifts every later offset. The Endian attribute marks ushort, short, int
 * and uint as big-endian; single bytes and byte arrays carry no order. SystemMode, MediaStatus,
 * JobStatus and WarningStatus are typed with this namespace's one-byte flag enums.
 */
namespace Torlafen.Print.PrinterDefinitions.LX610
{
    using System.Runtime.InteropServices;

    using Utilities;

    [StructLayout(layoutKind: LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, new[] { typeof(ushort), typeof(short), typeof(int), typeof(uint) })]
    public struct LX610Status
    {
        public readonly byte                   StartChar; // For LX610, the leading mask bytes have been removed
        public readonly byte                   NumMesgBytes;
        // With the default ANSI char set a char marshals as one byte, so RecordType takes a single
        // byte, not two.
        public readonly char                   RecordType;
        public readonly byte                   RecordNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[]                VersionDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[]                ChecksumFW;

        public readonly byte PGAVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[]                USBSerialNum;
        public readonly byte                  ModelNumber;
        public readonly byte                  OEMID;
        // SystemModeFlagsLX610 is byte-based, so this takes exactly one byte and each bit maps to
        // one member.
        public readonly SystemModeFlagsLX610  SystemMode;
        // Signed single bytes: a raw 0xFF reads as -1, so these user offsets range from -128 to
        // 127.
        public readonly sbyte                 UserTopOfFormOffset;
        public readonly sbyte                 MODE1_UserHorzOffset;
        public readonly sbyte                 UserDieCutCutterOffset;
        public readonly sbyte                 MODE1_UserCutterOffset;
        // Two bytes each, marked big-endian: bytes 0x01 0x2C give 300.
        public readonly ushort                FactoryTopOfFormDistance;
        public readonly ushort                MODE1_FactoryHorzDistance;
        public readonly ushort                FactoryDieCutCutterDistance;
        public readonly ushort                MODE1_FactoryCutterDistance;
        public readonly byte                  TOFSensorCal;
        public readonly byte                  PaperOutCal;
        // The width of these two fields comes from the underlying types of TopOfFormSensorModes
        // and StockPresentModes, and it sets every offset after them.
        public readonly TopOfFormSensorModes  TOFSensorMode;
        public readonly StockPresentModes     PresentMode;
        public readonly byte                  PresentDelay;
        public readonly byte                  FeedSpeed;
        public readonly byte                  PrintSpeed;
        public readonly byte                  ReverseFeedSpeed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] Filler_1;

        public readonly byte   AlignNeededCartridge;
        public readonly byte   AlignColorNearBidi;
        public readonly byte   AlignColorFarBidi;
        public readonly byte   AlignBlackBidi;
        public readonly byte   AlignSkew;
        public readonly ushort CartridgeOEMID;
        public readonly ushort CartridgeOEMIDAllowed;
        public readonly byte   HorizontalScanEnabled;
        public readonly ushort HorizontalScanOffset;
        public readonly ushort ScannedHorizontalOffset;
        public readonly ushort CapTimer;
        public readonly byte   PenIdleTime;
        public readonly byte   PresentCount;
        public          byte   CutterMargin;
        public readonly byte   MaxTOFSearchDistance;
        public readonly byte   NumLabelsPerWipe;
        public readonly byte   FanOnTime;
        public readonly sbyte  XYAdjustment;
        public readonly sbyte  UserXyAdjustment;

        // One spacer byte keeping PrintAdvanceCorrection at its position in the record.
        public readonly byte Filler_2;

        public readonly sbyte PrintAdvanceCorrection;

        public readonly ushort STMicroFW;
        public readonly byte   PaperOutDistance;
        public readonly byte   EdgeScanLabels;
        public readonly sbyte  PrintLengthCorrection;
        public readonly byte   PaperOutCheckVoltage;
        public readonly byte   KnifeCuttingPressure;
        public readonly sbyte  KnifeRightToLeftPressureOffset;
        public readonly sbyte  KnifeLeftToRightPressureOffset;
        public readonly sbyte  KnifeforwardPressureOffset;
        public readonly sbyte  KnifeReversePressureOffset;
        public readonly sbyte  PlotToPrintHorizontalOffset;
        public readonly sbyte  PlotToPrintVerticalOffset;
        public readonly byte   ExtraLabelGapAdder;
        public readonly byte   FeedRollSpeed;
        public readonly byte   CutterFeedSpeed;
        public readonly byte   CutterCarrierSpeed;
        public readonly byte   KnifePressureOffsetCalibration;

        public readonly sbyte UserKnifePressureOffset;
        public readonly sbyte UserDieCutHorizontalOffset;
        public readonly ushort FactoryDieCutHorizontalDistance;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly byte[] FillerA;

        // A one-byte character; cast through int, it can be compared with SystemStatus_LX610
        // members such as 'I' or 'B'.
        public readonly char SystemStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlag;


        public readonly char CutterStatus;
        public readonly byte CartridgeType;

        // Typed as CarrierStatus, so its width comes from that enum's underlying type.
        public readonly CarrierStatus PenStatus;



        public readonly ushort CartridgeChanges;

        // Helps determine what color (mono) cartridge is installed
        // Even = black, odd = cyan
        public readonly ushort MonoCartridgeChanges;
        // Four-byte big-endian counters: bytes 00 00 01 00 give 256.
        public readonly uint   TotalPrints;
        public readonly uint   YellowSpits;
        public readonly uint   MagentaSpits;
        public readonly uint   CyanMonoSpits;
        public readonly byte   AmbientTemp;
        public readonly byte   HeadTemp;
        public readonly byte   HeadTsrOffset;
        public readonly byte   HeadTsrValue;
        public readonly byte   CartridgeCurrent;
        // One byte, since MediaStatusLX610 is byte-based.
        public readonly MediaStatusLX610   MediaStatus;
        public readonly byte   PaperOutSensorValue;
        public readonly byte   TofSensorValue;
        public readonly byte   TofSensorLow;
        public readonly byte   TofSensorHigh;
        public readonly byte   AASensorValue;
        public readonly byte   AASensorCalibration;
        // One byte of JobStatusLX610 flags; for example 0x90 is JobPrinting together with JobBusy.
        public readonly JobStatusLX610     JobStatus;
        public readonly byte   AlignmentSensorCalibration;
        public readonly byte   TestSpeedAverage;
        public readonly byte   TestPwmNominal;
        public readonly byte   TestPwmChange;
        public readonly ushort CarrierPosition;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] MediaID;//[8]
        // Byte-based, so one byte; only its two low bits have member names.
        public readonly WarningStatusLX610 WarningStatus;
        public readonly uint   TotalLinearInchesCut;
        public readonly uint   TotalLabelsCut;
        public readonly byte   SolenoidCurrentValue;
        public readonly TopOfFormSensorModes   SensorModeCurrentValue;
        public readonly uint   TotalPizzaWheelCuts;
        public readonly ushort PizzaWheelCutsSinceReset;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public readonly byte[] FillerB;

        public readonly byte Stm32Spare;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDate;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] STM32FirmwareVersion;

        public readonly byte MediaPartNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MediaLengthRemaining;

        public readonly ushort StartingMediaLength;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public readonly byte[] FillerSTMicro;

        public readonly byte Checksum;

        public readonly byte EndChar;
    }
}
