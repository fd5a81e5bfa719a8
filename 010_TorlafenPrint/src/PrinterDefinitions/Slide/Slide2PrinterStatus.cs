/*
 * Maps the Slide2 printer's status record byte for byte onto a packed struct: Pack = 1 removes
 * padding, each ByValArray fixes an array's length, and fields follow one another in declared
 * order. The Endian attribute marks ushort, short, int and uint as big-endian. Every field is
 * writable, and the record ends with ChecksumStatus, with no end character.
 */
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.Slide
{
    using Utilities;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, new string[] { }, new[] { typeof(ushort), typeof(short), typeof(int), typeof(uint) })]
    public struct Slide2PrinterStatus
    {
        public byte StartChar;
        public byte CommandChar;
        public byte BytesInMessage;
        public byte MessageType;
        // One byte under the default ANSI char set.
        public char ProductID;
        public byte RecordNum;
        public byte ModelNum;
        public byte PgaVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] VersionDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] FwChecksum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ErrorFlags;
        public byte HeadLiftStatus;
        public byte MediaSensor;
        public byte OEMNumberForLockout;
        public byte OutputFlag;
        public byte HeadLiftSensor;
        public byte SetupErroFlag;
        public byte RibbonSupplySensorHigh;
        public byte RibbonSupplySensorLow;
        public byte RibbonSupplyLowCount;
        public byte RibbonSupplyHighCount;
        public byte RibbonTakeupSensorLowValue;
        public byte RibbonTakeupLowCount;
        public byte RibbonTakeupHighCount;
        public byte RibbonColorSensor;
        public byte TakeupSensorLEDCal;
        public byte SupplySensorLEDCal;
        public byte PrintHeadThermValue;
        public byte PrintHeadThermValueLow;
        public byte PrintHeadThermValueHigh;
        public byte PrintHeadVoltage;
        public byte PrintHeadVoltageLow;
        public byte PrintHeadVoltageHigh;
        public byte RibbonRedCal;
        public byte RibbonBlueCal;
        public byte RibbonTakeupSensorHighValue;
        public byte SlideTypeMonoAdjust;
        public byte SlideTypeColorAdjust;
        public byte PrinterControlMode;
        public byte MediaType;
        public byte RibbonType;
        public byte PrintSpeed;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] SlideCartridgeSerialNumber;
        // Big-endian two-byte count: 0x00 0x64 reads as 100.
        public ushort SlidesLeft;
        public uint TotalSlidesPrinted;
        // Single-byte characters, like ProductID.
        public char SystemBusy;
        public char CoverFlag;
        public byte SupplyPWM;
        public byte TakeupPWM;
        public byte PrintingStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public char[] UsbSerialNumber;
        public ushort HeadResistance;
        public byte SupplyAdjust;
        public byte TakeupAdjust;
        public byte YelRibbonValue;
        public byte YelRibbonPWM;
        public byte BlueRibbonValue;
        public byte BlueRibbonPWM;
        public byte MonoRibbonAdjust;
        public byte YellowRibbonAdjust;
        // Signed, unlike the byte-typed mono, yellow and black adjustments: raw 0xFE reads as -2.
        public sbyte MagentaRibbonAdjust;
        public sbyte CyanRibbonAdjust;
        public byte BlackRibbonAdjust;
        // Signed offsets from -128 to 127.
        public sbyte TofOffset;
        public sbyte HorizontalOffset;
        public byte DriverHeatLevelBlack;
        public byte DriverHeatLevelColor;
        public ulong RibbonSerialNumber;
        public ushort RibbonLeft;
        public byte SlideCartridgeRemovedFlag;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] FutureFiller;
        public byte ChecksumStatus;
    }

    /// <summary>
    /// Two distinct bit values without the Flags attribute; they still combine with |, giving 0x03
    /// for both, but ToString of that combination prints 3.
    /// </summary>
    public enum SystemModeFlags_Slide2 : byte
    {
        PreloadMode = 0x01,
        DisableFullSensor = 0x02,
    }
}
