/*
 * Describes the fixed binary layout of a status message as a plain struct whose field order and
 * sizes mirror the message bytes. The fields start with framing bytes and identity values, go
 * through sensor readings, calibration values, counters and serial numbers, and end with a
 * reserved block and a ChecksumStatus byte. It has no methods, only the layout.
 */
using Torlafen.Print.Utilities;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.Slide
{
    /// <summary>
    /// Sequential layout with Pack = 1 places fields in declaration order with no padding, so each
    /// offset is the sum of the sizes before it; reordering, adding or retyping a field shifts
    /// every later one. The Endian attribute marks the struct big-endian, names RibbonLeft and
    /// HeadResistance, and lists four 16- and 32-bit integer types.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, new string[] { "RibbonLeft", "HeadResistance" }, new Type[] { typeof(UInt16), typeof(Int16), typeof(Int32), typeof(UInt32) })]
    public struct SlidePrinterStatus
    {
        public byte StartChar, CommandChar, BytesInMessage, MessageType;
        // Under the default Ansi character set, this char marshals as one byte, as does each
        // element of the char arrays.
        public char ProductID;
        public byte RecordNum, ModelNum, PgaVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] VersionDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] FwChecksum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ErrorFlags;
        public byte HeadLiftStatus, MediaSensor, OEMNumberForLockout, OutputFlag;
        public byte HeadLiftSensor, SetupErroFlag;
        public byte RibbonSupplySensorHigh, RibbonSupplySensorLow;
        public byte RibbonSupplyLowCount, RibbonSupplyHighCount;
        public byte RibbonTakeupSensorLowValue, RibbonTakeupLowCount, RibbonTakeupHighCount;
        public byte RibbonColorSensor, TakeupSensorLEDCal, SupplySensorLEDCal;
        public byte PrintHeadThermValue, PrintHeadThermValueLow, PrintHeadThermValueHigh;
        public byte PrintHeadVoltage, PrintHeadVoltageLow, PrintHeadVoltageHigh;
        public byte RibbonRedCal, RibbonBlueCal, RibbonTakeupSensorHighValue;
        public byte SlideTypeMonoAdjust, SlideTypeColorAdjust;
        public byte PrinterControlMode, MediaType, RibbonType, PrintSpeed;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] SlideCartridgeSerialNumber;
        public UInt16 SlidesLeft;
        public UInt32 TotalSlidesPrinted;
        public char SystemBusy, CoverFlag;
        public byte SupplyPWM, TakeupPWM, PrintingStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public char[] UsbSerialNumber;
        public UInt16 HeadResistance;
        public byte SupplyAdjust, TakeupAdjust, YelRibbonValue, YelRibbonPWM, BlueRibbonValue, BlueRibbonPWM;
        public byte MonoRibbonAdjust;
        public byte YellowRibbonAdjust;
        public sbyte MagentaRibbonAdjust;
        public sbyte CyanRibbonAdjust;
        public byte BlackRibbonAdjust;
        public sbyte TofOffset;
        public sbyte HorizontalOffset;

        public byte DriverHeatLevelBlack, DriverHeatLevelColor;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] RibbonSerialNumber;
        public UInt16 RibbonLeft;
        public byte SlideCartridgeRemovedFlag;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] FutureFiller;
        public byte ChecksumStatus;
    }
}
