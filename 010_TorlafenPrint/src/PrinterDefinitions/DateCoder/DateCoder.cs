/*
 * Describes the fixed status record of a DateCoder printer so a received buffer can be marshaled
 * into DateCoderStatusStruct. It uses one-byte packing, one-byte chars and big-endian multi-byte
 * integers. ErrorFlags_DateCoder names error bits that fit within the two ErrorFlag bytes.
 */
using Torlafen.Print.Utilities;
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.DateCoder
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    public struct DateCoderStatusStruct
    {
        public readonly byte StartCharacter;
        /// <summary>
        /// The length byte is stored raw; the struct does not check it against its own marshaled
        /// size.
        /// </summary>
        public readonly byte NumberOfBytesInMessageIncludingThisOneAndChecksum;
        public readonly char RecordType;
        public readonly byte RecordNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionNumberAndDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] ChecksumOfFirmware;
        public readonly byte PgaVersionNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] UsbSerialNumber;
        public readonly byte ModelNumber;             //67
        public readonly byte OemId;
        public readonly byte SystemModeFlag;
        public readonly byte CartridgeType30Mono;
        public readonly char SystemStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] ErrorFlag;
        public readonly ushort PrintTriggerOffsetIn;
        public readonly ushort TotalNumberOfMonoPenChanges;
        public readonly uint TotalNumberOfPrints;
        public readonly uint YellowSplits;
        public readonly uint MagentaSpits;
        public readonly uint CyanMonoSpits;
        public readonly byte PenStatus;
        public readonly byte PenId;
        public readonly ushort PenOemId;
        public readonly ushort SystemPenOemId;
        public readonly byte AmbientTemp;
        public readonly byte HeadTemp;
        public readonly byte HeadTsrOffset;
        public readonly byte HeadTsrValue;
        public readonly byte PenCurrent;
        public readonly ushort CapTimer;
        public readonly byte PenIdleTime;
        public readonly byte PreBurnOveride;
        public readonly byte MainBurnOveride;
        public readonly byte PenRunTempOveride;
        public readonly byte PrintStatus;

        /// <summary>
        /// Reserved space that keeps ChecksumOfTheDataBlock and EndCharacter at their positions.
        /// Resizing it moves both.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public readonly byte[] FillerForFutureData;

        public readonly byte ChecksumOfTheDataBlock;
        public readonly byte EndCharacter;
    }

    /// <summary>
    /// This enum is not marked Flags, so a combination such as 5 (PenTypeError | InkEmpty) formats
    /// as 5 rather than as names. Bit 1 has no name.
    /// </summary>
    public enum ErrorFlags_DateCoder
    {
        None = 0,
        PenTypeError = 1 << 0,
        InkEmpty = 1 << 2,
        PenDataError = 1 << 3,
        PrintImageOutOfBounds = 1 << 4,
        PenShort = 1 << 5,
        ModelNumberError = 1 << 6,
        BufferOverrunError = 1 << 7,
        AmbientTempOutOfRange = 1 << 8,
        InkLow = 1 << 9,
    }
}
