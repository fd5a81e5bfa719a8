/*
 * Describes the fixed binary layout of a SlideEvo status message as an immutable struct whose
 * field order and sizes mirror the message bytes. A common header comes first, with framing bytes,
 * identity values, firmware text and error flags. A block of sensor, calibration, motor and
 * counter values follows, with a display version string. A final region holds a serial number,
 * slide count, firmware date and version, a three-byte MacAddress field and reserved fillers. A
 * single Checksum byte closes the record. Numbered comments on the later fields give each one's
 * position in the message.
 */
using Torlafen.Print.Utilities;
using System;
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.SlideEvo
{
    /// <summary>
    /// Pack = 1 with sequential layout removes all padding, so each field begins right after the
    /// previous one. For example, the 3-byte UsbSerialNumber is numbered 25 to 27, and the 4-byte
    /// TotalSlidesPrinted follows at 28 to 31 with no gap to reach a 4-byte boundary. Any added,
    /// removed or resized field moves every later offset, including Checksum. The Endian attribute
    /// marks the struct big-endian with an empty name list, unlike the Slide status struct, and
    /// lists the same four integer types.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, new string[] { }, new Type[] { typeof(ushort), typeof(short), typeof(int), typeof(uint) })]
    public readonly struct SlideEvoByteStatus
    {
        #region Generic Header Data

        public readonly byte StartChar;
        public readonly byte CommandChar;
        public readonly byte DataSize;
        public readonly byte MessageType;
        // Under the default Ansi character set, this char marshals as a single byte, as do
        // CoverStatus, SystemStatus and each element of the char arrays.
        public readonly char ProductIdentifier;
        public readonly byte RecordNumber;
        public readonly byte ModelNumber;
        public readonly byte PgaVersion;

        // Readonly stops an array field from being reassigned but not its elements from being
        // changed. SizeConst fixes how many elements, and so bytes, each array occupies in the
        // layout: here 16.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] FirmwareVersionAndDate;

        // Four bytes; the header then ends with the two ErrorFlags bytes before the SlideEvo
        // region begins.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] FirmwareChecksum;

        // Len 17 - 18
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] ErrorFlags;

        #endregion Generic Header Data

        #region SlideEvo

        // Len 19
        public readonly byte LifterStatus;

        // Len 20
        public readonly byte MediaSensorValue;

        // Len 21
        public readonly byte OemId;

        // Len 22
        public readonly byte PrintStatus;

        // Len 23
        public readonly char CoverStatus;

        // Len 24
        public readonly byte SetupError;

        // Len 25-27
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly char[] UsbSerialNumber;

        // Len 28 - 31
        public readonly uint TotalSlidesPrinted;

        // 32
        public readonly byte RibbonSensor;

        // 33
        public readonly sbyte VerticalOffset;

        // 34
        public readonly sbyte HorizontalOffset;

        // 35
        public readonly byte TSRValue;

        // 36
        public readonly byte TSRLow;

        // 37
        public readonly byte TSRHigh;

        // 38
        public readonly byte HeadVoltage;

        // 39
        public readonly byte HeadVoltageLow;

        // 40
        public readonly byte HeadVoltageHigh;

        // 41
        public readonly byte RibbonRedCalibration;

        // 42
        public readonly byte RibbonBlueCalibration;

        // 43
        public readonly char SystemStatus;

        // 44
        public readonly sbyte MediaMonoAdjust;

        // 45
        public readonly sbyte MediaColorAdjust;

        // 46
        public readonly byte PrinterControlMode;

        // 47
        public readonly byte MediaType;

        // 48
        public readonly byte RibbonType;

        // 49
        public readonly byte PrintSpeed;

        // 50 - 57
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] RibbonSerialNumber;

        // 58 - 59
        public readonly ushort PanelsLeftOnRibbon;

        // 60 - 61
        public readonly ushort HeadResistance;

        // 62
        public readonly byte DriverBlackLevel;

        // 63
        public readonly byte DriverColorLevel;

        // 64
        public readonly byte SupplyMotorPWM;

        // 65
        public readonly byte TakeupMotorPWM;

        // 66
        public readonly sbyte SupplyAdjust;

        // 67
        public readonly sbyte TakeupAdjust;

        // 68
        public readonly byte YellowValue;

        // 69
        public readonly byte YellowPWM;

        // 70
        public readonly byte BlueValue;

        // 71
        public readonly byte BluePWM;

        // 72
        public readonly sbyte Type1MonoAdjust;

        // 73
        public readonly sbyte Type1ColorAdjust;

        // 74
        public readonly sbyte Type2MonoAdjust;

        // 75
        public readonly sbyte Type2ColorAdjust;

        // 76
        public readonly byte TestControlByte;

        // 77
        public readonly byte DoorStatus;

        // 78
        public readonly byte CasSensorLow;

        // 79
        public readonly byte CasSensorHigh;

        // 80 - 83
        public readonly uint MonoRibbonCount;

        // 84 - 87
        public readonly uint ColorRibbonCount;

        // 88
        public readonly byte CassetteLoadControl;

        // 89
        public readonly byte CassetteLoadTime;

        // 90 - 128
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 39)]
        public readonly char[] Filler22;

        // 129 - 144
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] DisplayVersion;

        #endregion SlideEvo

        #region Slide Evo Robot

        // 145 - 153
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public readonly byte[] RobotFiller;

        // Slide Serial Number 154 - 161
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] SlideSerialNumber;

        // 162 - 163
        public readonly ushort SlideCount;

        // 164 - 167
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly byte[] Filler33;

        // 168
        public readonly byte STMFILLER;

        // 169 - 171
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDate;

        // 172 - 173
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] Stm32FirmwareVersion;

        // 174 - 176
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MacAddress;

        // 177 - 195
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 19)]
        public readonly byte[] FutureFiller;

        // Checksum 196
        public readonly byte Checksum;

        #endregion Slide Evo Robot
    }
}
