/*
 * Describes the LX500 status record as a fixed byte layout for marshalling: framing bytes,
 * firmware identification, mode and status codes, offsets, calibration values, usage counters,
 * temperatures and sensor readings. The sequential layout with Pack = 1 places each field directly
 * after the previous one with no padding. Declaration order and field sizes therefore are the byte
 * layout. The Endian attribute declares the 16- and 32-bit integer fields big-endian.
 */
using System;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.Printers.LX500Definitions
{
    /// <summary>
    /// Under the default Ansi character set each char marshals as one byte, which gives StartChar
    /// 0, NumMesgBytes 1, RecordType 2, RecordNum 3, VersionDate 4–19, ChecksumFW 20–23, PGAVersion
    /// 24, USBSerialNum 25–28, ModelNumber 29, OEMID 30 and SystemMode 31. Adding, removing or
    /// resizing any field moves every field after it.
    /// </summary>
    [Torlafen.Print.Utilities.Endian(Torlafen.Print.Utilities.Endianness.BigEndian, typeof(UInt16), typeof(Int16), typeof(Int32), typeof(UInt32))]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    internal struct LX500Status
    {
        public readonly byte StartChar;
        public readonly byte NumMesgBytes;
        public readonly char RecordType;
        public readonly byte RecordNum;
        /// <summary>
        /// ByValArray with SizeConst reserves exactly that many bytes inline, here 16, so the array
        /// length is part of the layout.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionDate;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] ChecksumFW;
        public readonly byte PGAVersion;

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] USBSerialNum;

        public readonly byte ModelNumber;
        public readonly byte OEMID;
        /// <summary>
        /// One byte, read through the SystemModeFlags bits.
        /// </summary>
        public readonly SystemModeFlags SystemMode;
        public readonly byte CartridgeType;
        /// <summary>
        /// Casting this char to SystemStatus_LX500 names the state, because that enum's values are
        /// the same character codes.
        /// </summary>
        public readonly char SystemStatus; // I Idle, B Busy, P Printing, W Paused, X Power Up Cycle, Y Unknown

        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlag;
        public readonly TopOfFormSensorMode TOFSensorMode;
        public readonly StockPresentMode PresMode;
        public readonly byte PresentDelay;
        /// <summary>
        /// The user offsets are signed bytes in the range -128 to 127, while the factory offsets
        /// after them are unsigned 16-bit values.
        /// </summary>
        public readonly sbyte TOFOffset;
        public readonly sbyte HorzOffset;
        public readonly sbyte PresentOffset;
        public readonly sbyte CutterOffset;
        /// <summary>
        /// Big-endian per the attribute, so the bytes 0x01 0x2C read as 300.
        /// </summary>
        public UInt16 FactoryTOFOffset;
        public UInt16 FactoryHorzOffset;
        public UInt16 FactoryPresentOffset;
        public UInt16 FactoryCutterOffset;
        public readonly byte TOFSensorCal;
        public readonly byte PaperOutCal;
        public readonly byte PaperPresentFlag;
        public readonly byte ClampStatus;
        public UInt16 CartridgeChanges;
        public UInt16 MonoCartridgeChanges;
        /// <summary>
        /// A 32-bit counter, also big-endian, so the bytes 00 00 01 00 read as 256.
        /// </summary>
        public UInt32 TotalPrints;
        public UInt32 YellowSpits;
        public UInt32 MagentaSpits;
        public UInt32 CyanMonoSpits;
        public readonly byte FeedSpeed;
        public readonly byte PrintSpeed;
        public readonly byte ReverseFeedSpeed;
        public readonly CarrierStatus CartridgeStatus;
        public UInt16 CartridgeChangePos;
        public readonly byte LogIDCart1;
        public readonly byte AlignNeededCart;
        public readonly byte AlignCMYKHorz;
        public readonly byte AlignCMYKVert;
        public readonly byte AlignColorNearBidi;
        public readonly byte AlignColorFarBidi;
        public readonly byte AlignBlackBidi;
        public readonly byte AlignSkew;
        public UInt16 CartridgeOEMID;
        public UInt16 CartridgeOEMIDAllowed;
        public readonly byte HorizontalScanEnabled;
        public UInt16 HorizontalScanOffset;
        public UInt16 ScannedHorizontalOffset;
        public readonly byte AmbientTemp;
        public readonly byte HeadTemp;
        public readonly byte HeadTSROffset;
        public readonly byte HeadTSRValue;
        public readonly byte CartridgeCurrent;
        public readonly byte TOFSensorValue;
        public readonly byte PaperOutValue;
        public readonly byte AASensorValue;
        public readonly byte AASensorCal;
        public UInt16 CapTimer;
        public readonly byte PenIdleTime;
        public readonly byte PresentCount;
        public readonly byte JobStatus;
        public UInt16 EndOfRollCheckLength;
        public readonly byte MaxTOFSearchDistance;
        public readonly byte NumLabelsPerWipe;
        public UInt16 RfidAntennaPosition;
        public readonly byte RfidAntennaUserOffset;
        public readonly byte UnPresentDestination;
        public UInt16 Stm32VersionNumber;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Filler;
        public readonly byte Checksum;
        public readonly byte EndChar;
    }
}
