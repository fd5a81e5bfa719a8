/*
 * Maps the SlideEvo status record byte for byte onto a packed, read-only struct: Pack = 1 removes
 * padding, each ByValArray fixes an array's length, and the field order is the wire order, so any
 * change shifts every later field. The Endian attribute marks ushort, short, int and uint as
 * big-endian, covering counters such as TotalNumberOfSlidesPrinted and PumpOnTimeIn.
 * SystemModeFlag and ErrorFlag stay raw bytes here; SystemModeFlags_SlideEvo and
 * ErrorFlags_SlideEvo name their bits.
 */
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.SlideEvo
{
    using Utilities;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, new string[] { }, new[] { typeof(ushort), typeof(short), typeof(int), typeof(uint) })]
    public struct SlideEvoStatus
    {
        public readonly byte StartOfMessageCharacter;
        public readonly byte CommandChar;
        public readonly byte NumberOfBytesInMessage;
        public readonly byte MessageType;
        // One byte under the default ANSI char set, as is every char and char array element here.
        public readonly char RecordType;
        public readonly byte RecordNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionNumberAndDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] ChecksumOfFirmware;
        public readonly byte PgaVersionNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] UsbSerialNumber;
        public readonly byte ModelNumber;
        public readonly byte OemId;
        public readonly byte SystemModeFlag;
        public readonly byte OemNumberForRibbonLockoutControl;
        public readonly byte OemNumberForSlideLockoutControl;
        // Signed offsets for low head pressure, paired with the high-pressure ones further down;
        // raw 0xFB reads as -5.
        public readonly sbyte LowHeadPressureTofOffset;
        public readonly sbyte LowHeadPressureHorizontalOffset;
        public readonly byte RibbonYellowLedCalibration;
        public readonly byte RibbonBlueLedCalibration;
        public readonly byte MediaTypeMonoAdjustment;
        public readonly byte MediaTypeColorAdjustment;
        public readonly byte PrinterControlMode;
        public readonly byte PrintSpeed;
        // Big-endian: bytes 0x03 0xE8 give 1000.
        public readonly ushort HeadResistance;
        public readonly byte SupplyPwmValue;
        public readonly byte TakeUpPwmValue;
        public readonly byte SupplyAdjust;
        public readonly byte TakeUpAdjust;
        // Signed burn adjustments from -128 to 127.
        public readonly sbyte Type1MonoBurnAdjust;
        public readonly sbyte Type1ColorBurnAdjust;
        public readonly sbyte Type2MonoBurnAdjust;
        public readonly sbyte Type2ColorBurnAdjust;
        public readonly byte PufferDelay;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] DisplayVersion;
        public readonly ushort StmicroFirmwareVersion;
        public readonly byte AirBurstPressureTarget;
        public readonly sbyte HighPressureTofOffset;
        public readonly sbyte HighPressureHorizontalOffset;
        // Twenty spacer bytes ahead of SystemStatus.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public readonly byte[] FillerForFutureAdditions;
        public readonly char SystemStatus;
        // Three bytes, 24 bits; ErrorFlags_SlideEvo names bits only up to 15.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlag;
        public readonly byte MediaSensor;
        public readonly byte PrintStatus;
        public readonly char CoverFlag;
        public readonly byte SetupErrorFlag;
        public readonly uint TotalNumberOfSlidesPrinted;
        public readonly byte RibbonColorSensorValue;
        public readonly byte PrintHeadThermistorValue;
        public readonly byte PrintHeadThermistorLowValue;
        public readonly byte PrintHeadThermistorHighValue;
        public readonly byte PrintHeadVoltageValue;
        public readonly byte PrintHeadVoltageValueLow;
        public readonly byte PrintHeadVoltageValueHigh;
        public readonly byte MediaType;
        public readonly byte RibbonType;
        public readonly ulong RibbonSerialNumber;
        public readonly ushort NumberOfPanelsLeftOnRibbon;
        public readonly byte DriverHeatLevelForBlack;
        public readonly byte DriverHeatLevelForColor;
        public readonly byte YellowRibbonValue;
        public readonly byte YellowRibbonPwm;
        public readonly byte BlueRibbonValue;
        public readonly byte BlueRibbonPwm;
        public readonly byte TestControlByte;
        public readonly byte LifterStatus;
        // A two-byte spacer typed as ushort, so it falls under the big-endian rule too; it has no
        // meaning of its own here.
        public readonly ushort Filler;
        // Four-byte big-endian totals: bytes 00 00 00 0A give 10.
        public readonly uint NumberOfMonoRibbonsUsed;
        public readonly uint NumberOfColorRibbonsUsed;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] SlideSerialNumber;
        public readonly ushort SlidesAvailableCounter;
        public readonly byte SlideCartridgeRemovedFlag;
        public readonly byte OutputFlag;
        // At 100 ms per unit, a value of 25 is 2.5 seconds, read from two big-endian bytes.
        public readonly ushort PumpOnTimeIn;               //Pump On Time in 100ms
        public readonly byte CurrentAirPressure;          //Air Pressure Read from Sensor
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public readonly char[] FillerForFutureData;
        public readonly byte Stm32Spare;                 //Stm32 integer version BCD
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDateInBcdMmDdYy;   //the WyzeBuildVer is stored in 3 bytes instead of in ASCII 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] Stm32FirmwareVersionInBcdHhll;  //Major and Minor version in decimal place digits instead of ASCII
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MacAddress;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public readonly byte[] Filler2;
        public readonly byte Checksum;
    }

    /// <summary>
    /// Single-bit values for the raw SystemModeFlag byte, without the Flags attribute; a byte of
    /// 0x05 is EnablePreloadMode with DisableAirBurst, tested as (flag &amp; 0x04) != 0.
    /// </summary>
    public enum SystemModeFlags_SlideEvo : byte
    {
        EnablePreloadMode			 = 0x01,
        DisableOutputFullSensor      = 0x02,
        DisableAirBurst              = 0x04,
        EnableFirstAttemptAirBurst   = 0x08
    }
}
