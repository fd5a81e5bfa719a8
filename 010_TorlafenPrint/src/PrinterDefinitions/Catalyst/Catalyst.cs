/*
 * Describes the fixed binary status record a Catalyst printer returns, so a received byte buffer
 * can be marshaled straight into CatalystStatus and read field by field. The struct is laid out
 * sequentially with one-byte packing, so field order and array sizes alone fix where each value
 * sits. The Endian attribute marks its ushort, short, int and uint fields as big-endian.
 * SystemMode and MediaStatus are typed as the byte flag enums below. ErrorFlags_Catalyst, whose
 * highest flag is bit 23, fits within the three raw ErrorFlag bytes.
 */
using Torlafen.Print.Utilities;
using System;
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.Catalyst
{
    /// <summary>
    /// Pack = 1 removes all padding, so a ushort that follows a byte starts on the very next byte.
    /// Adding, removing or resizing any field moves every field after it, down to Checksum and
    /// EndChar.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    public struct CatalystStatus
    {
        /// <summary>
        /// StartChar, NumMesgBytes, RecordType and RecordNumber form the same four-byte header the
        /// other status structs use. Under the default Ansi character set, a char field or
        /// char-array element marshals as one byte, not two.
        /// </summary>
        public readonly byte StartChar;
        public readonly byte NumMesgBytes;
        public readonly char RecordType;
        public readonly byte RecordNumber;
        /// <summary>
        /// SizeConst gives the exact number of bytes this field takes in the record. Marshaling
        /// fills an array of that length, while a default-constructed struct has no constructor to
        /// run and leaves every array field null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]public readonly char[] VersionDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]public readonly char[] ChecksumFW;
        public readonly byte PGAVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]public readonly char[] USBSerialNum;
        public readonly byte ModelNumber;      //6 Catalyst's 1893 = 18. 94 = 12  93 = 5  92 = 6 91 = 3
        public readonly byte OEMID;
	  /// <summary>
	  /// One byte typed as SystemModeFlags_Catalyst. For example, a raw 0x21 reads as CutterSystem
	  /// | DoUniDirectionalPrinting.
	  /// </summary>
	  public readonly SystemModeFlags_Catalyst SystemMode;
	  /// <summary>
	  /// The User offsets are signed bytes from -128 to 127, so a raw 0xFE reads as -2. The Factory
	  /// distances that follow are unsigned 16-bit values.
	  /// </summary>
	  public readonly sbyte UserTopOfFormOffset;
        public readonly sbyte UserHorizontalOffset;
        public readonly sbyte UserDieCutCutterOffset;
        public readonly sbyte UserCutterOffset;
        /// <summary>
        /// Big-endian per the Endian attribute: the bytes 0x01 0x2C stand for 300, not the 11265 a
        /// little-endian read would give.
        /// </summary>
        public readonly ushort FactoryTOFDistance;
        public readonly ushort FactoryHorzDistance;
        public readonly ushort FactoryDieCutCutterDistance;
        public readonly ushort FactoryCutterDistance;
        public readonly byte TOFSensorCal;
        public readonly byte PaperOutCal;
        public readonly TopOfFormSensorModes TOFSensorMode;
        public readonly StockPresentModes PresentMode;
        public readonly byte PresentDelay;
        public readonly byte FeedSpeed;
        public readonly byte PrintSpeed;
        public readonly byte ReverseFeedSpeed;
        public readonly byte CarrierPrintSpeed;
        public readonly byte CarrierHomingSpeed;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] LaserDotAlignment;
        public readonly byte MediaOemIdAllowed;
        public readonly byte NumberOfLasersUsed;
        public readonly byte LaserOnTime;
        public readonly byte LaserPower;
        public readonly ushort LaserBankAAssignments;
        public readonly ushort LaserBankBAssignments;
        public readonly byte LaserCalibrationCurrent;
        public readonly byte PresentCount;
        /// <summary>
        /// NotUsed and Filler fields only hold space so that later fields land on their positions.
        /// Deleting one shifts every following field by its size.
        /// </summary>
        public readonly byte NotUsed_1;
        public readonly byte MaxTOFSearchDistance;
        public readonly byte NotUsed_2;
        public readonly byte FanOnTime;
        public readonly sbyte FactoryXyCutterAdjustmentFactor;
        public readonly sbyte UserXyCutterAdjustmentFactory;
        public readonly byte LaserBidiAlignment;
        public readonly sbyte PrintAdvanceCorrection;
        public readonly ushort STMicroFW;
	  public readonly byte PaperOutDistance;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] NotUsed_3;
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
        public readonly sbyte UserDieCutHorizontalOffset;
        public readonly ushort FactoryDieCutHorizontalDistance;
        public readonly byte DebugEnabled;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] LaserOnTimeAdjusters;
        public readonly ushort FrontSensorCalibrationPosition;                   // 0x52
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public readonly byte[] FillerA;									   

        /// <summary>
        /// SystemStatus is a single one-byte character.
        /// </summary>
        public readonly char SystemStatus;
        /// <summary>
        /// Three raw bytes, 24 bits, enough for every ErrorFlags_Catalyst flag up to bit 23. The
        /// struct keeps them as bytes and does no conversion to the enum.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlag;

        public readonly char LifterStatus;
        public readonly byte CutterStatus;
        public readonly byte LaserOverride;
        public readonly byte CurrentLasersUsed;
        public readonly byte PrintQualityWarnings;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] Filler_2;

        /// <summary>
        /// The 32-bit counters are big-endian uint values, so they run from 0 to 4,294,967,295.
        /// </summary>
        public readonly uint TotalPrints;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] LaserCurrentValues;

        public readonly byte LaserBankACurrent;
        public readonly byte LaserBankBCurrent;
        public readonly byte LaserBankAVoltage;
        public readonly byte LaserBankBVoltage;
        public readonly byte AmbientTemp;
        public readonly byte CarrierBoardTemp;
        public readonly byte LaserDiodeTemp1;
        public readonly byte LaserDiodeTemp2;
        public readonly byte CutterSolenoidCurrent;
        /// <summary>
        /// One byte typed as MediaStatus_Catalyst. A raw 0x83 reads as PaperIn | AtTOFReadyForPrint
        /// | LabelPresented.
        /// </summary>
        public readonly MediaStatus_Catalyst MediaStatus;
        public readonly byte PaperOutSensorValue;
        public readonly byte TofSensorValue;
        public readonly byte TofSensorLow;
        public readonly byte TofSensorHigh;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] Filler_4;											//not used now

        public readonly byte JobStatus;
        public readonly byte AlignmentSensorCalibration;
        public readonly byte TestSpeedAverage;
        public readonly byte TestPwmNominal;
        public readonly byte TestPwmChange;
        public readonly ushort CarrierPosition;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] MediaID;

        //Firmware 1321 Catalyst Notes
        //0xA0 = Top of form detected
        //0xC0 = Rev Print
        //0x80 = Forward Print
        //0x20 = Media end detected
        //0x90 = Image ended over thershold gap
        //0xB0 = Rev Print over treshold gap TspecialF flag is used for this
        public readonly byte WarningStatus;

        public readonly uint TotalLinearInchesCut;

        public readonly uint TotalLabelsCut;

        public readonly byte SolenoidCurrentValue;

        public readonly TopOfFormSensorModes SensorModeCurrentValue;

        //and digits counted from the right will contain the number of pizza wheel cuts. Thus, if this number is 127402 the total number of pizza wheel cuts is 127.
        public readonly uint TotalPizzaWheelCuts;

        //and digits counted from the right will contain the number pizza wheel cuts since the last reset.
        public readonly ushort PizzaWheelCutsSinceReset;

        //This value will contain the tag number that is on the media currently chosen for printing. This is used to limit printing low quality rolls.
        public readonly byte MediaTagNumber;

        //This value is the total length of media from the last roll to have its total media length recorded.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MediaTotalLeft;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public readonly byte[] FillerB;

        public readonly byte Stm32Spare;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] STM32FirmwareVersion;
        public readonly byte MediaPartNumber;
        /// <summary>
        /// Three-byte lengths stay as raw arrays because C# has no three-byte integer type. The
        /// Endian attribute names only ushort, short, int and uint, so it says nothing about how
        /// these bytes combine.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MediaLengthRemaining;
        /// <summary>
        /// StartingMediaLength is a full big-endian ushort, unlike the three-byte length arrays
        /// around it.
        /// </summary>
        public readonly ushort StartingMediaLength;
	  public readonly byte MacOctet4;
	  public readonly byte MacOctet5;
	  public readonly byte MacOctet6;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 23)]
        public readonly byte[] FillerSTMicro;
        /// <summary>
        /// Checksum and EndChar close the record after the header's start and length bytes. The
        /// struct only stores the checksum and does not compute or compare it.
        /// </summary>
        public readonly byte Checksum;
        public readonly byte EndChar;
    }

    /// <summary>
    /// Flags lets ToString list set names, so 0x03 formats as "CutterSystem, FeedPrintLength". Bits
    /// 2, 3, 4 and 7 have no name, so a value such as 0x04 formats as its plain number.
    /// </summary>
    [Flags]
    public enum SystemModeFlags_Catalyst : byte
    {
        CutterSystem = 1 << 0,
        FeedPrintLength = 1 << 1,
        DoUniDirectionalPrinting = 1 << 5,
        ReverseUniPrintDirection = 1 << 6
    }

    /// <summary>
    /// No underlying type is given, so this is an int enum. Bits 1, 10, 19, 20 and 21 have no name.
    /// </summary>
    [Flags]
    public enum ErrorFlags_Catalyst
    {
        None = 0,
        PaperOut = 1 << 0,
        TofEdgeSensingError = 1 << 2,
        LaserVoltageOrInterlockOpen = 1 << 3,
        CarrierStall = 1 << 4,
        CutterError = 1 << 5,
        LaserCalibrationError = 1 << 6,
        FeedStall = 1 << 7,
        CarrierServoError = 1 << 8,
        CamLiftError = 1 << 9,
        PrintImageOutOfBounds = 1 << 11,
        AmbientTempOutOfRange = 1 << 12,
        BadLaser = 1 << 13,
        ModelNumberError = 1 << 14,
        CoverIsOpen = 1 << 15,
        StallDuringXYCutting = 1 << 16,
        MediaChipError = 1 << 17,
        PaperEdgeScanError = 1 << 18,
        WiperError = 1 << 22,
        STMicroSystemError = 1 << 23,
    }

    /// <summary>
    /// b4 gives bit 4 a name, so with NoStatus as zero all eight bits are named and any byte value
    /// formats as a list of names.
    /// </summary>
    [Flags]
    public enum MediaStatus_Catalyst : byte
    {
        NoStatus = 0,
        PaperIn = 1 << 0,
        AtTOFReadyForPrint = 1 << 1,
        TofCalibrated = 1 << 2,
        LabelIsAtEndOfPrint = 1 << 3, //printing
        b4 = 1 << 4,
        LabelEdgeFound = 1 << 5,
        TofOrPresentSystemBusy = 1 << 6,
        LabelPresented = 1 << 7,
    }
}
