/*
 * Exposes a cassette printer's ribbon readings through IRibbonStatus by mapping interface members
 * onto fields of a fixed-layout status record. The private Status class holds one CassetteStatus
 * value and answers each ribbon query straight from it, widening byte and short fields to int and
 * turning the ribbon serial bytes into a hex string. CassetteStatus mirrors a binary status reply
 * byte for byte, so its field order and array sizes define where each value sits in that reply.
 */
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Utilities;
using System;
using System.Runtime.InteropServices;

namespace Torlafen.Print.Cassette_Printer
{
    internal class CassettePrinter
    {
        private class Status : IRibbonStatus
        {
            /// <summary>
            /// new CassetteStatus() zero-fills every scalar field and leaves every array field null
            /// until the value is replaced.
            /// </summary>
            private CassetteStatus _cassettePrinterStatus = new CassetteStatus();

            /// <summary>
            /// The byte level is widened to int, so the result always lies in 0 to 255.
            /// </summary>
            int IRibbonStatus.OverallBlackPrintHeat => _cassettePrinterStatus.BlackLevel;

            int IRibbonStatus.OverallColorPrintHeat => _cassettePrinterStatus.ColorLevel;

            /// <summary>
            /// The sbyte adjustment is sign-extended, so a stored 0xFE reads as -2, not 254.
            /// </summary>
            int IRibbonStatus.RibbonBurnAdjustColor2 => _cassettePrinterStatus.Type2ColorAdjust;

            int IRibbonStatus.RibbonBurnAdjustMono2 => _cassettePrinterStatus.Type2MonoAdjust;

            /// <summary>
            /// ushort widens to int without loss, giving 0 to 65535.
            /// </summary>
            int IRibbonStatus.RibbonPanels => _cassettePrinterStatus.RibbonPanels;

            /// <summary>
            /// BitConverter.ToString writes each byte as two uppercase hex digits joined by dashes,
            /// for example {0x0A, 0xFF} becomes "0A-FF", and removing the dashes gives "0AFF"; the
            /// eight serial bytes therefore yield a 16-character string.
            /// </summary>
            string IRibbonStatus.RibbonSerial => BitConverter.ToString(_cassettePrinterStatus.RibbonSerialNo).Replace("-", "");

            RibbonModels IRibbonStatus.RibbonType => _cassettePrinterStatus.RibbonType;

            /// <summary>
            /// Sequential layout with Pack = 1 puts the fields in declaration order with no
            /// padding, so every offset depends on all fields before it, and inserting, removing or
            /// resizing one shifts the rest. With the default ANSI character set, each char here
            /// marshals as a single byte, and multi-byte fields use the host's byte order.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct CassetteStatus
            {
                public byte StartChar;
                public byte CommandChar;
                public byte DataSize;
                public byte RecordType;
                public char RecordType2;
                public byte RecordNo;
                public byte ModelNo;
                public byte PgaVersion;
                /// <summary>
                /// SizeConst fixes the inline length; the marshaller reads exactly this many
                /// elements whatever the array holds.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
                public char[] VersionDate;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
                public byte[] FChecksum;
                /// <summary>
                /// Two bytes wide, so the next field starts two bytes later.
                /// </summary>
                public ushort ErrorFlag;
                public byte LifterStatus;
                public byte MediaSensorValue;
                public byte OEMID;
                public byte PrintStatus;
                public byte CoverStatus;
                public byte SetupError;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
                public byte[] UsbSerial;
                public UInt32 PrintsTotal;
                public byte RibbonSensor;
                public sbyte VerticalOffset;
                public sbyte HorizontalOffset;
                public byte TSRValue;
                public byte TSRLow;
                public byte TSRHigh;
                public byte HeadVoltage;
                public byte HeadVoltageLow;
                public byte HeadVoltageHigh;
                public byte RibbonYelCalibration;
                public byte RibbonBlueCalibration;
                public byte SystemStatus;
                public sbyte MediaMonoAdjust;
                public sbyte MediaColorAdjust;
                public byte PrinterControlMode;
                public byte MediaType;
                public RibbonModels RibbonType;
                public byte PrintSpeed;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
                public byte[] RibbonSerialNo;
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
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
                public char[] RobotFirmwareVersion;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
                public char[] RobotFirmwareChecksum;
                public byte RobotPGAVersion;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
                public char[] RobotFlipperFirmareVersion;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
                public char[] DisplayVersion;
                public byte RobotArmStatus;
                public ushort RobotErrors;
                public byte RobotCoverStatus;
                public byte RobotBin1Count;
                public byte RobotBin1StringNo;
                public byte RobotBin2Count;
                public byte RobotBin2StringNo;
                public byte RobotBin3Count;
                public byte RobotBin3StringNo;
                public byte RobotBin4Count;
                public byte RobotBin4StringNo;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
                public byte[] RobotTotalPicks;
                public byte RobotBusyFlag;
                /// <summary>
                /// This block keeps Checksum at its fixed position at the end of the record.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 34)]
                public byte[] FutureFiller;
                public byte Checksum;
            }
        }
    }
}
