using Torlafen.Print.PrinterDefinitions.Autoloader;
using Torlafen.Print.Utilities;
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.Cassette
{
    /// <summary>
    /// Page two
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, new[] { nameof(RibbonPanels), nameof(HeadResistance) }, new[] { typeof(ushort), typeof(short), typeof(int), typeof(uint) })]
    public struct CassettePrinterStatus
    {
        /// <summary>
        /// First byte = 0x1E
        /// </summary>
        public byte StartChar;

        /// <summary>
        /// Second Byte = 0x20 = ' ' Space
        /// </summary>
        public byte CommandChar;

        /// <summary>
        /// Count of bytes in the message including this one and the checksum but excluding Document number
        /// </summary>
        public byte DataSize;

        /// <summary>
        /// Make sure we are getting a status record, value should always be 'S'
        /// </summary>
        public byte RecordType;

        /// <summary>
        /// Lower case 'p' for Pages reset
        /// </summary>
        public char RecordType2;

        /// <summary>
        /// Always set to 2
        /// </summary>
        public byte RecordNo;

        /// <summary>
        /// Model #
        /// </summary>
        public byte ModelNo;

        public byte PgaVersion;

        /// <summary>
        /// The ASCII eighteen counts of the PGA version and Date as a ASCII strings
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] VersionDate;

        /// <summary>
        /// The firmware upgrade 16Bit Checksum
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] FChecksum;

        /// <summary>
        /// Bit field indicating error states.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ErrorFlag;

        public byte LifterStatus;

        /// <summary>
        /// Identifies the kind of media your printer has fed through with.
        /// </summary>
        public byte MediaSensorValue;

        /// <summary>
        /// Returns the device OEM ID, default is 0
        /// </summary>
        public byte OEMID;

        /// <summary>
        /// Printer status flags
        /// </summary>
        public byte PrintStatus;

        /// <summary>
        /// A character that should be returned as a '0' during a print, and a '1' for open or cleaning/manual print.
        /// </summary>
        public char CoverStatus;

        public byte SetupError;

        /// <summary>
        /// Three ASCII numbers of the unique code representing the Serial Number, is a string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public char[] UsbSerial;

        /// <summary>
        /// Total number of print cycles this hardware has performed in its lifetime.
        /// </summary>
        public uint PrintsTotal;

        public byte RibbonSensor;
        public sbyte VerticalOffset;
        public sbyte HorizontalOffset;
        public byte PrintheadThermSensorValue;
        public byte PrintheadThermSensorLow;
        public byte PrintheadThermSensorHigh;
        public byte HeadVoltage;
        public byte HeadVoltageLow;
        public byte HeadVoltageHigh;
        public byte RibbonYellowCalibration;
        public byte RibbonBlueCalibration;
        public char SystemStatus;
        public sbyte MediaMonoAdjust;
        public sbyte MediaColorAdjust;
        public byte PrinterControlMode;
        public byte MediaType;
        public byte RibbonType;
        public byte PrintSpeed;
        public ulong RibbonSerialNo;
        public ushort RibbonPanels;
        public ushort HeadResistance;
        public byte BlackLevel;
        public byte ColorLevel;
        public byte SupplyMotorPWM;
        public byte TakeupMotorPWM;
        public sbyte SupplyAdjust;
        public sbyte TakeupAdjust;
        public byte YellowValue;
        public byte YellowPWM;
        public byte BlueValue;
        public byte BluePWM;
        public sbyte Type1MonoAdjust;
        public sbyte Type1ColorAdjust;
        public sbyte Type2MonoAdjust;
        public sbyte Type2ColorAdjust;
        public byte TestControlByte;
        public byte DoorStatus;
        public byte CassetteSensorLow;
        public byte CassetteSensorHigh;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] MonoRibbonsUsed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] ColorRibbonsUsed;

        public byte CassetteLoadMode;

        public byte CassetteLoadTimer;

        public readonly ForwardedAutoloaderStatus AutoloaderStatus;

        public readonly byte CassetteInSensorLowLedTestValue;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public byte[] FutureFiller;

        public byte Checksum;
    }
}
