/*
 * Describes a status record as a fixed, unpadded run of fields, from a start byte and a
 * message-length byte through identity text, settings, calibration and sensor values and counters
 * to a checksum and an end byte. Enum-typed fields such as SystemMode and PaperPresentFlag decode
 * their byte in place. SystemStatus and ErrorFlag stay raw; they line up with the
 * SystemStatus_IP60 and ErrorFlags enums.
 */
using System.Runtime.InteropServices;

namespace Torlafen.Print.Printers.IP60Definitions
{
    /// <summary>
    /// Pack = 1 removes padding and sequential layout keeps the declared order. The Endian
    /// attribute declares ushort, short, int and uint fields big-endian.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Utilities.Endian(Utilities.Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    public struct IP60Status
    {
        public readonly byte StartChar;

        public readonly byte NumMesgBytes;

        public readonly char RecordType;

        public readonly byte RecordNum;

        /// <summary>
        /// With default Ansi marshaling each char is one byte, so this 16-char array fills bytes 4
        /// to 19 and ChecksumFW fills 20 to 23.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionDate;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] ChecksumFW;

        public readonly byte PGAVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] USBSerialNum;

        public readonly byte ModelNumber;

        public readonly byte OEMID;

        /// <summary>
        /// Typed as the byte-based SystemModeFlags, so it still takes one byte, at offset 31, and
        /// reads directly as flags. For example, 0x21 is CutterSystem | DoCutOnFirstTOFEdge.
        /// </summary>
        public readonly SystemModeFlags SystemMode;

        public readonly byte CartridgeType;

        /// <summary>
        /// Status letter at offset 33. Casting it to int yields a SystemStatus_IP60 member; for
        /// example 'W' (87) is Paused.
        /// </summary>
        public readonly char SystemStatus;

        /// <summary>
        /// Three error bytes at offsets 34 to 36. The ErrorFlags enum's highest named bit, 19, fits
        /// within their 24 bits.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlag;

        public readonly TopOfFormSensorMode TOFSensorMode;

        public readonly StockPresentMode PresMode;

        public readonly byte PresentDelay;

        public readonly sbyte TOFOffset;

        public readonly sbyte HorzOffset;

        public readonly sbyte PresentOffset;

        public readonly sbyte CutterOffset;

        /// <summary>
        /// Every ushort and uint field in this struct, which are the types the Endian attribute
        /// lists, is writable; every other field is readonly.
        /// </summary>
        public ushort FactoryTOFOffset;

        public ushort FactoryHorzOffset;

        public ushort FactoryPresentOffset;

        public ushort FactoryCutterOffset;

        public readonly byte TOFSensorCal;

        public readonly byte PaperOutCal;

        /// <summary>
        /// Read as MediaStatus flags; for example, 0x03 is PaperIn | PaperAtTOF.
        /// </summary>
        public readonly MediaStatus PaperPresentFlag;

        public readonly byte ClampStatus;

        public ushort CartridgeChanges;

        public ushort MonoCartridgeChanges;

        public uint TotalPrints;

        public uint YellowSpits;

        public uint MagentaSpits;

        public uint CyanMonoSpits;

        public readonly byte FeedSpeed;

        public readonly byte PrintSpeed;

        public readonly byte ReverseFeedSpeed;

        public readonly CarrierStatus CartridgeStatus;

        public ushort CartridgeChangePos;

        public readonly byte LogIDCart1;

        public readonly byte AlignNeededCart;

        public readonly byte AlignCMYKHorz;

        public readonly byte AlignCMYKVert;

        public readonly byte AlignColorNearBidi;

        public readonly byte AlignColorFarBidi;

        public readonly byte AlignBlackBidi;

        public readonly byte AlignSkew;

        public ushort CartridgeOEMID;

        public ushort CartridgeOEMIDAllowed;

        public readonly byte HorizontalScanEnabled;
        public ushort HorizontalScanOffset;
        public ushort ScannedHorizontalOffset;

        public readonly byte AmbientTemp;

        public readonly byte HeadTemp;

        public readonly byte HeadTSROffset;

        public readonly byte HeadTSRValue;

        public readonly byte CartridgeCurrent;

        public readonly byte TOFSensorValue;

        public readonly byte PaperOutValue;

        public readonly byte AASensorValue;

        public readonly byte AASensorCal;

        public ushort CapTimer;

        public readonly byte PenIdleTime;

        public readonly byte PresentCount;

        public readonly byte JobStatus;

        public readonly byte EndOfRollCheckLength;

        public readonly byte CutterMargin;

        public readonly byte MaxTOFSearchDistance;

        public readonly byte NumLabelsPerWipe;

        public readonly byte SensorLowTOF;

        public readonly byte SensorHighTOF;

        public readonly byte FanOnTime;

        public readonly byte MinLoopCal;

        public readonly byte MidLoopCal;

        public readonly byte MaxLoopCal;

        public readonly sbyte PrintAdvanceCorrection;

        public ushort STMicroFW;

        public readonly byte PaperOutDistance;

        public readonly byte EdgeScanLabels;

        public readonly sbyte PrintLengthCorrection;

        public readonly byte PaperOutVoltageCheck;

        public readonly byte PrintDryingTime;

        public readonly byte RollPullSpeed;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public readonly byte[] FillerA;

        public readonly byte AlignSensorCalibration;

        public readonly byte TestCycleAVGSpeed;

        public readonly byte TestCyclePWMNominal;

        public readonly byte TestCyclePWMVariation;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public readonly byte[] FillerB;

        public readonly byte STM32Spare;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDate;
        /// <summary>
        /// Two-byte version declared big-endian, so bytes 0x00 then 0x0A read as 10.
        /// </summary>
        public ushort Stm32FirmwareVersion;

        public readonly byte MediaPartNumber;

        /// <summary>
        /// Three bytes kept as a byte array, outside the attribute's type list, so a combined
        /// length has to be built from them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MediaLengthRemaining;

        public ushort StartingMediaLength;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public readonly byte[] FillerSTMicro;

        public readonly byte Checksum;

        public readonly byte EndChar;
    }
}
