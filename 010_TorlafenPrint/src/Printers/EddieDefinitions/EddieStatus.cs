/*
 * Maps one fixed binary status record as a run of fields, from a start byte and a message-length
 * byte through identity text, settings, counters and sensor readings to error bits, a checksum and
 * an end byte. The arrays have fixed marshaled lengths and the enum fields use one byte each, so
 * every field up to PenStatus sits at a fixed offset. The struct has no logic; its fields only
 * describe the layout.
 */
using System.Runtime.InteropServices;

namespace Torlafen.Print.Printers.EddieDefinitions
{
    /// <summary>
    /// Sequential layout with Pack = 1 keeps the declared order with no padding, so each offset is
    /// the sum of the earlier field sizes. The Endian attribute declares ushort, short, int and
    /// uint big-endian and does not list byte, sbyte or char.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Utilities.Endian(Utilities.Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    internal struct EddieStatus
    {
        public readonly byte StartChar;

        public readonly byte NumberOfMessageBytes;

        public readonly char RecordType;

        public readonly byte RecordNumber;

        /// <summary>
        /// Under the struct's default Ansi character set each char marshals as one byte. This array
        /// therefore takes 16 bytes, offsets 4 to 19, after StartChar, NumberOfMessageBytes,
        /// RecordType and RecordNumber at 0 to 3.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionNumberAndDate;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] FirmwareChecksum;

        public readonly byte PgaVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] UsbSerialNumber;

        public readonly byte ModelNumber;

        public readonly byte OemId;

        public readonly SystemModeFlags SystemMode;

        public readonly sbyte UserTopOfFormOffset;

        public readonly sbyte UserHorizontalOffset;

        /// <summary>
        /// Sits at offset 34: FirmwareChecksum ends at 23, PgaVersion is 24, UsbSerialNumber spans
        /// 25 to 28, and the five one-byte fields from ModelNumber to UserHorizontalOffset fill 29
        /// to 33.
        /// </summary>
        public readonly sbyte Filler34;

        public readonly sbyte TrayRotationOffset;

        /// <summary>
        /// Declared big-endian, so bytes 0x01 then 0x02 stand for 258, not 513.
        /// </summary>
        public readonly ushort FactoryTopOfFormDistance;

        public readonly ushort FactoryHorizontalPosition;

        public readonly ushort Filler40;

        public readonly ushort ProductionTrayRotationOffset;

        public readonly byte UserCookiePauseCount;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly byte[] Filler44;

        public readonly byte FeedSpeed;

        public readonly byte PrintSpeedLimit;

        public readonly byte ReverseFeedSpeed;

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

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Filler76;

        public readonly byte PrintFeedSystemCorrection;

        public readonly ushort STM32Firmware;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public readonly byte[] Filler82;

        /// <summary>
        /// One status character at offset 94. Casting it to int gives a SystemStatus member; for
        /// example 'P' (80) becomes Printing.
        /// </summary>
        public readonly char SystemStatus;

        /// <summary>
        /// Three bytes at offsets 95 to 97 hold 24 error bits, the same width as the ErrorFlags
        /// enum's bits 0 to 23. How they are combined into one value is not part of this struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlags;

        public readonly byte PenStartingUseDate;

        public readonly byte CartridgeType;

        public readonly CarrierStatus PenStatus;

        public readonly ushort NumberOfPenChanges;

        public readonly ushort Filler103;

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

        public readonly ushort CarrierPosition;

        public readonly ushort TrayPosition;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public readonly byte[] Filler142;

        public readonly byte WarningStatus;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] FillerB;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public readonly byte[] Stm32Spare;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDate;

        public readonly ushort Stm32FirmwareVersion;

        public readonly byte MediaPartNumber;

        /// <summary>
        /// A three-byte quantity kept as a byte array, outside the Endian attribute's type list, so
        /// any combined value has to be built from the individual bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MediaLengthRemaining;

        public readonly ushort StartingMediaLength;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public readonly byte[] FillerSTM32Status;

        public readonly byte Checksum;

        public readonly byte EndCharacter;
    }
}
