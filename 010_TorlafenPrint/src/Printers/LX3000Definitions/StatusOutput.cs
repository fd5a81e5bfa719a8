/*
 * Describes a status record as an immutable, unpadded run of fields: a start byte and a
 * message-length byte, then identity text, user and factory offsets, settings, counters, per-tank
 * ink data and error counts, and finally a checksum and an end byte. Unlike the other status
 * structs, system mode, media status and pen status stay raw bytes here. With each char marshaled
 * as one byte, the fields add up to 250 bytes.
 */
using System.Runtime.InteropServices;

namespace Torlafen.Print.Printers.LX3000Definitions
{
    /// <summary>
    /// Sequential order with Pack = 1 leaves no padding, so each offset is the sum of the sizes
    /// before it. The Endian attribute declares ushort, short, int and uint fields big-endian.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Utilities.Endian(Utilities.Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    public readonly struct StatusOutput
    {
        /// <summary>
        /// In a readonly struct every field must be readonly, so values are fixed once the struct
        /// is built. For the arrays this fixes the references, not their elements.
        /// </summary>
        public readonly byte StartChar;

        public readonly byte NumberOfMessageBytes;

        public readonly char RecordType;

        public readonly byte RecordNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionNumberAndDate;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] FirmwareChecksum;

        public readonly byte PgaVersion;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] UsbSerialNumber;

        public readonly byte ModelNumber;

        public readonly byte OemId;

        /// <summary>
        /// Raw mode byte at offset 31. Casting it to the SystemMode enum gives names; for example,
        /// 0x24 is DisableNewTopOfFormMode | CutFirstTopOfFormEdge.
        /// </summary>
        public readonly byte SystemMode;

        public readonly sbyte UserTopOfFormOffset;

        public readonly sbyte UserHorizontalOffset;

        public readonly sbyte UserPresentOffset;

        // cutter
        public readonly sbyte UserCutterOffset;

        /// <summary>
        /// Occupies bytes 36 to 37, after the four signed user offsets at 32 to 35. The four
        /// factory values fill 36 to 43 and are big-endian, so bytes 0x01 then 0x2C mean 300.
        /// </summary>
        public readonly ushort FactoryTopOfFormDistance;

        public readonly ushort FactoryHorizontalDistance;

        public readonly ushort FactoryPresentDistance;

        // cutter
        public readonly ushort FactoryCutterDistance;

        public readonly byte TOFSensorCalibration;

        public readonly byte PaperOutCalibration;

        public readonly byte TopOfFormSensorMode;

        public readonly byte PresentMode;

        public readonly byte PresentDelay;

        public readonly byte FeedSpeed;

        public readonly byte PrintSpeed;

        public readonly byte ReverseFeedSpeed;

        public readonly ushort PenChangePosition;

        public readonly byte PenAlignmentNeeded;

        public readonly byte Nu_1;

        public readonly byte Nu_2;

        public readonly byte PenBidiAlignmentValue;

        public readonly byte Nu_3;

        public readonly ushort InstalledCartridgeOemID;

        public readonly ushort AllowedCartridgeOemID;

        public readonly byte HorizontalScanEnable;

        public readonly ushort HorizontalScanStartOffset;

        public readonly ushort ScannedHorizontalOffset;

        public readonly ushort CapTimer;

        public readonly byte PenIdleTime;

        public readonly byte PresentCount;

        // cutter: overbleed
        public readonly byte CutMarginForOverbleed;

        public readonly byte MaxTofSearchDistance;

        public readonly byte NumberLabelsPerWipe;

        public readonly byte FanOnTime;

        public readonly byte MinLoopCalibration;

        public readonly byte MidLoopCalibration;

        public readonly byte MaxLoopCalibration;

        public readonly sbyte PrintFeedSystemCorrection;

        public readonly ushort STMicroFirmwareNumber;

        public readonly byte PaperOutCheckDistance;

        public readonly byte HorizontalEdgeScanSkipCount;

        public readonly sbyte PrintLengthVerticalCorrection;

        public readonly byte PaperOutCheckVoltage;

        /// <summary>
        /// 32 bytes at offsets 86 to 117, which puts SystemStatus at 118.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public readonly byte[] Filler_1;

        public readonly char SystemStatus;

        /// <summary>
        /// Error bytes at 119 to 121. The ErrorFlags enum's highest named bit, 19, lies within
        /// their 24 bits.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlags;

        // cutter
        public readonly char CutterStatus;

        public readonly byte CartridgeType;

        public readonly byte PenStatus;

        public readonly ushort TotalColorPenChanges;

        public readonly byte CurrentPenGasGauge;

        public readonly byte Nu_4;

        /// <summary>
        /// Big-endian four-byte counter at 129 to 132; bytes 0x00 0x00 0x01 0x00 read as 256.
        /// </summary>
        public readonly uint TotalNumberPrints;

        public readonly uint LastPrintYellowSpits;

        public readonly uint LastPrintMagentaSpits;

        public readonly uint LastPrintCyanSpits;

        public readonly byte AmbientTemperature;

        public readonly byte HeadTemperature;

        public readonly byte HeadTSROffset;

        public readonly byte HeadTSRValue;

        public readonly byte PenCurrent;

        /// <summary>
        /// Raw byte at offset 150, not typed as a flags enum.
        /// </summary>
        public readonly byte MediaStatus;

        public readonly byte PaperOutSensorValue;

        public readonly byte TopOfFormSensorValue;

        public readonly byte TopOfFormSensorLow;

        public readonly byte TopOfFormSensorHigh;

        public readonly byte AutoAlignmentSensorValue;

        public readonly byte AutoAlignmentSensorCalibration;

        public readonly byte JobStatus;

        public readonly byte AlignmentSensorCalibration;

        public readonly byte TestSpeedAverage;

        public readonly byte TestPulseWidthModulationNominal;

        public readonly byte TestPulseWidthModulationChange;

        public readonly ushort CarrierPosition;

        public readonly byte CurrentMediaSensorSelect;

        // cutter
        public readonly uint TotalNumberOfCuts;

        // cutter
        public readonly ushort NumberOfCutsSinceLastCleaning;

        /// <summary>
        /// The magenta, yellow and cyan tank blocks share one shape: tag number, id, two-byte
        /// change count and four-byte spit total. Each block is 8 bytes, starting at 171, 179 and
        /// 187.
        /// </summary>
        public readonly byte MagentaTankTagNumber;

        public readonly byte MagentaTankId;

        public readonly ushort MagentaTankChanges;

        public readonly uint MagentaAccumulatedSpits;

        public readonly byte YellowTankTagNumber;

        public readonly byte YellowTankId;

        public readonly ushort YellowTankChanges;

        public readonly uint YellowAccumulatedSpits;

        public readonly byte CyanTankTagNumber;

        public readonly byte CyanTankId;

        public readonly ushort CyanTankChanges;

        public readonly uint CyanAccumulatedSpits;

        public readonly byte MagentaTankChangesForPen;

        public readonly byte YellowTankChangesForPen;

        public readonly byte CyanTankChangesForPen;

        public readonly byte MagentaTankGasGauge;

        public readonly byte YellowTankGasGauge;

        public readonly byte CyanTankGasGauge;

        public readonly ushort LastPrintTime;

        /// <summary>
        /// 13 bytes at 203 to 215, after LastPrintTime at 201 to 202.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public readonly byte[] Filler_2;

        public readonly byte STM32Spare;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] STM32FirmwareDate;

        public readonly ushort STM32FirmwareVersion;

        public readonly byte MacOctet4;

        public readonly byte MacOctet5;

        public readonly byte MacOctet6;

        /// <summary>
        /// Nine per-tank error counts, three for each color, at offsets 225 to 233.
        /// </summary>
        public readonly byte MagentaGeneralErrorCount;

        public readonly byte MagentaValidationErrorCount;

        public readonly byte MagentaWriteVerifyErrorCount;

        public readonly byte YellowGeneralErrorCount;

        public readonly byte YellowValidationErrorCount;

        public readonly byte YellowWriteVerifyErrorCount;

        public readonly byte CyanGeneralErrorCount;

        public readonly byte CyanValidationErrorCount;

        public readonly byte CyanWriteVerifyErrorCount;

        public readonly byte SpitsPerGasGaugeBit;

        public readonly byte GasGaugeBitsPerFullTank;

        /// <summary>
        /// 12 bytes at 236 to 247, so Checksum is byte 248 and EndCharacter is byte 249, the last
        /// of 250.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public readonly byte[] Filler_3;

        public readonly byte Checksum;

        public readonly byte EndCharacter;
    }
}
