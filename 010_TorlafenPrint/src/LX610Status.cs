/*
 * Describes one printer status record as a fixed binary image. Sequential layout with Pack = 1
 * places every field in declaration order with no padding, so the field types and array lengths
 * alone set each byte offset. The record is framed by a start byte and an end byte, and carries a
 * count byte and a trailing checksum byte.
 */
using System.Runtime.InteropServices;
using Torlafen.Common;

namespace Torlafen.Print
{
    /// <summary>
    /// Pack = 1 matters because fields such as FactoryTOFOffset would otherwise be aligned to two
    /// bytes, which would shift every later offset. Reordering, adding or resizing any field shifts
    /// them the same way.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct LX610Status
    {
        #region vars

        // Status Info

        /// <summary>
        /// Start indicator, should be 0x1b
        /// </summary>	
        public byte StartChar;
        public byte NumMesgBytes;
        /// <summary>
        /// Under the default ANSI marshalling, each char field and each char array element takes
        /// one byte.
        /// </summary>
        public char RecordType;
        public byte RecordNum;
        /// <summary>
        /// ByValArray with SizeConst stores the array inline with exactly that many elements, here
        /// 16.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public char[] VersionDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] ChecksumFW;
        public byte PGAVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] USBSerialNum;
        public byte ModelNumber;
        public byte OEMID;

        // System Info/Commands
        public SystemModeFlags_LX610 SystemMode;
        public byte CartridgeType;
        public char SystemStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] ErrorFlag;

        // Stock Settings
        public TopOfFormSensorMode TOFSensorMode;
        public StockPresentMode PresMode;
        public byte PresentDelay;
        /// <summary>
        /// The user offsets are signed single bytes from -128 to 127, while the factory offsets
        /// below are unsigned two-byte values.
        /// </summary>
        public sbyte TOFOffset;
        public sbyte HorzOffset;
        public sbyte PresentOffset;
        public sbyte CutterOffset;

        public ushort FactoryTOFOffset;
        public ushort FactoryHorzOffset;
        public ushort FactoryPresentOffset;
        public ushort FactoryCutterOffset;

        public byte TOFSensorCal;
        public byte PaperOutCal;

        /// <summary>
        /// This field holds MediaStatus_LX610 flags in one byte, so several bits can be set at
        /// once.
        /// </summary>
        public MediaStatus_LX610 PaperPresentFlag;
        public byte ClampStatus;

        public ushort CartridgeChanges;
        public ushort MonoCartridgeChanges;
        public uint TotalPrints;

        public uint YellowSpits;
        public uint MagentaSpits;
        public uint CyanMonoSpits;

        public byte FeedSpeed;
        public byte PrintSpeed;
        public byte ReverseFeedSpeed;

        public CartridgeStatus CartridgeStatus;

        public ushort CartridgeChangePos;
        public byte LogIDCart1;
        public byte AlignNeededCart;

        public byte AlignCMYKHorz;
        public byte AlignCMYKVert;
        public byte AlignColorNearBidi;
        public byte AlignColorFarBidi;
        public byte AlignBlackBidi;
        public byte AlignSkew;

        public ushort CartridgeOEMID;
        public ushort CartridgeOEMIDAllowed;

        public byte HorizontalScanEnabled;
        public ushort HorizontalScanOffset;
        public ushort ScannedHorizontalOffset;

        public byte AmbientTemp;
        public byte HeadTemp;
        public byte HeadTSROffset;
        public byte HeadTSRValue;

        public byte CartridgeCurrent;
        public byte TOFSensorValue;
        public byte PaperOutValue;

        public byte AASensorValue;
        public byte AASensorCal;

        public ushort CapTimer;
        public byte PenIdleTime;
        public byte PresentCount;


        public byte JobStatus;
        public byte EndOfRollCheckLength;
        public byte CutterMargin;
        public byte MaxTOFSearchDistance;
        public byte NumLabelsPerWipe;
        public byte SensorLowTOF;
        public byte SensorHighTOF;

        public byte FanOnTime;
        public byte MinLoopCal;
        public byte MidLoopCal;
        public byte MaxLoopCal;
        /// <summary>
        /// The filler arrays only reserve bytes, so that the fields after them keep their offsets.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Filler;

        public byte FeedTestCycleFlag;
        public byte FeedTestPWMNominal;
        public byte FeedTestSpeedChange;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public byte[] FillerB;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public byte[] FillerSTMicro;

        /// <summary>
        /// Checksum and EndChar close the record; the struct itself does not compute or verify the
        /// checksum.
        /// </summary>
        public byte Checksum;
        public byte EndChar;

        #endregion
    }
}
