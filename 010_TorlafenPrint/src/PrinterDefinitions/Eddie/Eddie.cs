/*
 * Describes the Eddie printer's status record for direct marshaling into EddieStatus. It uses the
 * same four-byte header, one-byte packing and big-endian integers as the other printer structs.
 * The enums name the bits of the SystemMode byte, the characters SystemStatus can hold, and 24
 * error bits that fit the three ErrorFlags bytes. Many fields are fillers whose only role is to
 * keep later fields at their byte positions.
 */
using Torlafen.Print.Utilities;
using System;
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.Eddie
{
    /// <summary>
    /// Layout follows declaration order with no padding. Any field added, removed or resized shifts
    /// every later one, including Checksum and EndCharacter.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    public struct EddieStatus
    {
        public readonly byte StartChar;
        public readonly byte NumberOfMessageBytes;
        public readonly char RecordType;
        public readonly byte RecordNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionNumberAndDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] FirmwareChecksum;
        public readonly byte PgaVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] UsbSerialNumber;
        public readonly byte ModelNumber;             //DL3000 = 86
        public readonly byte OemId;
	  /// <summary>
	  /// One byte typed as SystemModeFlagsEddie. For example, 0x44 reads as DonutMode |
	  /// StopPrintOnInkLow.
	  /// </summary>
	  public readonly SystemModeFlagsEddie SystemMode;
        /// <summary>
        /// Signed single-byte offsets from -128 to 127, so a raw 0xFF reads as -1.
        /// </summary>
        public readonly sbyte UserTopOfFormOffset;
        public readonly sbyte UserHorizontalOffset;
        public readonly sbyte Filler34;
        public readonly sbyte TrayRotationOffset;
        /// <summary>
        /// Big-endian ushort fields: the bytes 0x00 0xB4 give 180.
        /// </summary>
        public readonly ushort FactoryTopOfFormDistance;
        public readonly ushort FactoryHorizontalPosition;

        public readonly ushort Filler40;
        //ProductionTrayRotationOffset - Always used, typically 90 or 180 degrees in production.
        //If the option is off, set this value to 90, the midway point.,
        // If the option is on, then set this value to 180.", Export=true
        public readonly ushort ProductionTrayRotationOffset;
        /// <summary>
        /// With one-byte packing, this byte starts directly after the two-byte
        /// ProductionTrayRotationOffset, with no alignment gap.
        /// </summary>
        public readonly byte UserCookiePauseCount;
        //Filler44 - Used for FPGA Registers, Export=true
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly byte[] Filler44;
        public readonly byte FeedSpeed;
        public readonly byte PrintSpeedLimit;
        public readonly byte ReverseFeedSpeed;
        /// <summary>
        /// A two-byte value placed between single-byte fields. Pack = 1 keeps it unaligned,
        /// directly after ReverseFeedSpeed.
        /// </summary>
        public readonly ushort TrayRotationSize;
        public readonly byte PenAlignmentNeeded;
        public readonly byte PenColorNear;
        public readonly byte PenColorFar;
        public readonly byte PenBidiValue;
        public readonly byte PenSkew;
        public readonly ushort PenOemId;
        public readonly ushort SystemPenOemId;
        public readonly byte HorizontalScanEnable;
        public readonly byte LedCabinetBlueIntensity;
        public readonly byte LedCabinetGreenIntensity;
        public readonly byte LedPowerIntensity;
        public readonly byte LedPauseIntensity;
        public readonly ushort PenCapTimer;
        public readonly byte PenIdleTime;
        public readonly byte CabinetLedControl;
        public readonly sbyte TopOfCookieLiftOffset;
        public readonly byte CookieTrayPositionCount;
        public readonly byte NumberOfLabelsPerPenWipe;
        public readonly byte FanOnTime;
        public readonly ushort TopOfCookieNoCalibrationPosition;
        //BidiOnOff - Filled In By Parameter Bidi, Export=true", Export=true
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public readonly byte[] Filler78;
        public readonly byte PrintFeedSystemCorrection;
        //STM32Firmware - Export=true
        public readonly ushort STM32Firmware;
	  //" text="Top Of Cookie Sensor Calibration 1.", Export=true
        public readonly byte TopOfCookieSensorCalibration1;
	  //" text="Top Of Cookie Sensor Calibration 2.", Export=true
        public readonly byte TopOfCookieSensorCalibration2;
	  //" text="Top Of Cookie Sensor Calibration 3.", Export=true
        public readonly byte TopOfCookieSensorCalibration3;
	  //" text="Top Of Cookie Sensor Calibration 4.", Export=true
        public readonly byte TopOfCookieSensorCalibration4;
        //Filler86 - Filled in InkTestMemLoc statuses, Export=true
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] Filler86;
        /// <summary>
        /// SystemStatus holds one character. Casting it to SystemStatusEddie maps 'P' to Printing,
        /// and a character outside the five named ones still casts, to an unnamed value, without
        /// error.
        /// </summary>
        public readonly char SystemStatus;
        /// <summary>
        /// Three raw bytes, 24 bits, enough for ErrorFlags_Eddie up to bit 23. The struct keeps
        /// them as bytes with no conversion.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlags;
        public readonly byte PenStartingUseDate;
        public readonly byte CartridgeType;
        public readonly CarrierStatus PenStatus;
        public readonly ushort NumberOfPenChanges;
        public readonly ushort Filler103;
        /// <summary>
        /// Big-endian 32-bit counters ranging from 0 to 4,294,967,295.
        /// </summary>
        public readonly uint TotalNumberOfPrints;
        public readonly uint YellowSpits;
        public readonly uint MagentaSpits;
        public readonly uint CyanMonoSpits;
        public readonly byte AmbientTemp;
        public readonly byte HeadTemp;
        public readonly byte HeadTsrOffset;
        public readonly byte HeadTsrValue;
        public readonly byte PenCurrent;
        public readonly byte MediaStatus;
        public readonly byte TopOfCookieValue;
        public readonly byte CarouselHomeSensorValue;
        public readonly byte CarouselHomeSensorLowValue;
        public readonly byte CarouselHomeSensorHighValue;
        public readonly byte AASensorValue;
        public readonly byte AASensorCalibration;
        public readonly byte TrayFlag;
        public readonly byte AlignmentSensorCalibration;
        public readonly byte TestSpeedAverage;
        public readonly byte TestPwmNominal;
        public readonly byte TestPwmChange;
        /// <summary>
        /// Three consecutive big-endian ushort positions, each from 0 to 65535.
        /// </summary>
        public readonly ushort CarrierPosition;
        public readonly ushort TrayPosition;
        public readonly ushort TopOfCookieTestPosition;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly byte[] Filler142;
        public readonly byte WarningStatus;                //0x21F bit 1<<0 =Pen Near  1<<1 Pen Far

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] FillerB;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public readonly byte[] Stm32Spare;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] STM32FirmwareVersion;
        public readonly byte MacOctet4;
        public readonly byte MacOctet5;
        public readonly byte MacOctet6;

        //must be zero for firmware to load			                                                        				
        public readonly byte EatDataByte;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] FillerSTM32Status;
        /// <summary>
        /// These are the final two bytes of the record. The struct stores the checksum as received
        /// and neither recomputes nor compares it.
        /// </summary>
        public readonly byte Checksum;
        public readonly byte EndCharacter;
    }

    /// <summary>
    /// All eight bits have names, so any byte value formats as a list of names. For example, 0x81
    /// reads as SkipTopOfCookieScan | SuppressAlignmentNeededFlag.
    /// </summary>
    [Flags]
    public enum SystemModeFlagsEddie : byte
    {
        SkipTopOfCookieScan = 1 << 0,
        nu1 = 1 << 1,  // Old SNBS_Flag 2
        DonutMode = 1 << 2,
        DoFullAreaScanForTopOfCookie = 1 << 3,
        AssumeCarouselPositionOnPower = 1 << 4,
        PrintHalfSpeed = 1 << 5,
        StopPrintOnInkLow = 1 << 6,
        SuppressAlignmentNeededFlag = 1 << 7,
    }

    /// <summary>
    /// Each underlying value is the character code of the listed letter, so the char SystemStatus
    /// field converts to this enum by a plain cast. Without Flags, each value stands alone.
    /// </summary>
    public enum SystemStatusEddie
    {
        Idle = 'I',
        Busy = 'B',
        Printing = 'P',
        Paused = 'W',
        PowerUpCycle = 'X'
    }

    /// <summary>
    /// The underlying type is uint, and bit 23 is the highest named flag. Bits 19, 21 and 22 have
    /// no name. For example, 0x8001 reads as PaperOut | CoverIsOpen.
    /// </summary>
    [Flags]
    public enum ErrorFlags_Eddie : uint
    {
        None = 0,
        PaperOut = 1 << 0,
        InkLow = 1 << 1,
        TrayErrorInOut = 1 << 2,
        TrayErrorUpDown = 1 << 3,
        CarrierStall = 1 << 4,
        TopOfCookieError = 1 << 5,
        PenTypeError = 1 << 6,
        FeedStall = 1 << 7,
        CarrierServoError = 1 << 8,
        RemoveCookieError = 1 << 9,
        PenDataError = 1 << 10,
        PrintImageOutOfBounds = 1 << 11,
        AmbientTempOutOfRange = 1 << 12,
        PenShort = 1 << 13,
        ModelNumberError = 1 << 14,
        CoverIsOpen = 1 << 15,
        InkEmpty = 1 << 16,
        CarouselRotationError = 1 << 17,
        ArmPositionError = 1 << 18,
        WiperError = 1 << 20,
        STMicroSystemError = 1 << 23,
    }
}
