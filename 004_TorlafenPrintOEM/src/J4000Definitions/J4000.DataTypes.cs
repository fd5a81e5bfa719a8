/*
 * Holds J4000 commands and the layout of its status reply. A command wrapper either reuses an
 * LX910 command's bytes or builds the clear-print-counter command, which appends a checksum to a
 * fixed seven-byte sequence. A struct maps the status reply byte for byte. The struct uses
 * sequential, unpadded layout, fixed-length inline arrays and big-endian two- and four-byte
 * integers, so its field order and sizes are the wire format itself. Its tail carries a media tag
 * number, raw media-remaining bytes and a block of Syranex consumable data, followed by a
 * checksum byte and an end byte.
 */
using System.Runtime.InteropServices;
using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.OEM.J4000Definitions
{
    /// <summary>
    /// Holds nothing but one ByteSequence, which Bytes and GetBytes both expose.
    /// </summary>
    public class J4000ByteCommand : Torlafen.Print.PrinterDefinitions.IPrinterCommand
    {
        /// <summary>
        /// Lets any LX910 command go to a J4000 by reusing its bytes as they are.
        /// </summary>
        public J4000ByteCommand(Torlafen.Print.PrinterDefinitions.LX910.LX910ByteCommand baseCommand)
        {
            Bytes = baseCommand.Bytes;
        }


        /// <summary>
        /// Private, so raw sequences can become commands only through this class's static
        /// factories.
        /// </summary>
        private J4000ByteCommand(Torlafen.Print.PrinterDefinitions.ByteSequence bytes)
        {
            Bytes = bytes;
        }

        public Torlafen.Print.PrinterDefinitions.ByteSequence Bytes { get; }

        // Command for clearing the print counter
        public static J4000ByteCommand C14_ClearPrintCounter() => new(
            new Torlafen.Print.PrinterDefinitions.ByteSequence(
                new byte[]
                {
                    27, 4, 20, 0xAA, 0xBB, 0xCC, 0xDD
                }
            ).ConcatChecksum());

        /// <summary>
        /// For the clear-counter command, this returns the seven fixed bytes followed by whatever
        /// ConcatChecksum appended.
        /// </summary>
        public byte[] GetBytes() => Bytes.GetBytes();
    }
    /// <summary>
    /// Sequential layout with Pack = 1 places the fields in declaration order with no padding.
    /// Adding, removing or resizing any field shifts every later field off its wire position. The
    /// Endian attribute lists ushort, short, int and uint as big-endian. Under the default ANSI
    /// character set, each char and each char array element marshals as one byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian,
        typeof(ushort), typeof(short), typeof(int),
              typeof(uint))]
    public readonly struct J4000Status
    {
        /// <summary>
        /// The header is four single-byte fields at offsets 0 to 3: start, message length, record
        /// type and record number.
        /// </summary>
        public readonly byte StartChar;
        public readonly byte NumberOfMessageBytes;
        public readonly char RecordType;
        public readonly byte RecordNumber;
        // the firmware version number is an ascii string 47 39-38 37-36,35-17 16 15,14-13 12-11
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionNumberAndDate;
        // the firmware checksom bytes follow the date string.  The date string is
        // null terminated.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] FirmwareChecksum;
        /// <summary>
        /// PgaVersion sits at offset 24. That is 4 header bytes, then 16 version characters at 4 to
        /// 19, then 4 checksum characters at 20 to 23.
        /// </summary>
        public readonly byte PgaVersion;
        // the USB serial number is an ascii string with at least two leading '0'
        // characters and the rest are translated from the PCB serial numbers.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] UsbSerialNumber;
        /// <summary>
        /// ModelNumber falls at offset 29 and OemId at 30, after the four-byte USB serial at 25 to
        /// 28.
        /// </summary>
        public readonly byte ModelNumber;
        // a byte between 0 and 0x1F for tag mode that distinguishes the variations
        public readonly byte OemId;

        /// <summary>
        /// LX200+ firmware 4.80 and later
        /// </summary>
        public readonly SystemModeFlagsLX910 SystemMode;

        // TOP OF FORM XY OFFSETS (0.00001")
        public readonly sbyte UserTopOfFormOffset;  //-128 TO +127
                                                    // HORIZONTAL XY OFFSETS
        public readonly sbyte UserHorizontalOffset;  //-128 TO +127

        // STOCK PRESENT XY OFFSETS
        public readonly sbyte UserPresentOffset;  //-128 TO +127

        // CUTTER XY OFFSETS
        public readonly sbyte UserCutterOffset;  //-128 TO +127

        // FACTORY SETTINGS TOP OF FORM, HORIZONTAL, PRESENT, and CUTTER DISTANCES (0.00010")
        // -20,000 TO +20,000
        public readonly ushort FactoryTopOfFormDistance;
        /// <summary>
        /// Each factory distance is two big-endian bytes. For example, bytes 0x01 0x2C read as 300.
        /// </summary>
        public readonly ushort FactoryHorizontalDistance;
        public readonly ushort FactoryPresentDistance;
        public readonly ushort FactoryCutterDistance;

        // TOP OF FORM SENSOR SENSITIVITY ADJUSTMENT (MIN=1 MAX=10)
        public readonly byte TOFSensorCalibration;

        // PAPER OUT SENSOR SENSITIVITY ADJUSTMENT (MIN=1 MAX=10)
        public readonly byte PaperOutCalibration;
        // TOP OF FORM SENSOR MODE, 0=BLACK MARK, 1=GAP SENSING
        public readonly TopOfFormSensorModes TopOfFormSensorMode;
        // STOCK PRESENT OPERATION (0=NONE, 1=AFTER PRINT, 2=BEFORE PRINT)
        public readonly StockPresentModes PresentMode;
        // STOCK PRESENT DELAY (0 TO 250)
        public readonly byte PresentDelay;
        // FEED MOTOR SLEW SPEED (1=SLOW, 2=NORMAL, 3=FAST)
        public readonly byte FeedSpeed;
        // PRINT FEED MOTOR VELOCITY (25 TO 200) -- 2XX-DM ONLY (VALUE=FEED SPEED IN IPS * 10)

        public readonly byte PrintSpeed;

        public readonly byte ReverseFeedSpeed;
        // INK DRUM INDEX POSITION (0 TO 250 --> STEPS OF THE PEN DRIVE MOTOR)
        public readonly ushort PenChangePosition;
        // 1=PEN ALIGNMENT REQUIRED, 0=PEN ALIGNMENT NOT REQUIRED
        public readonly byte PenAlignmentNeeded;
        // COLOR PEN BLACK OFFSET (0 TO 8 --> BIT FIELD REPRESENTATION OF SENSOR POSITION IN PIXELS)
        public readonly byte PenColorNear;
        // COLOR PEN COLOR OFFSET (0 TO 8 --> BIT FIELD REPRESENTATION OF SENSOR POSITION IN PIXELS)
        public readonly byte PenColorFar;
        // COLOR PEN BIDI PPOSITION ALIGNMENT SENSORY VALUE (0 TO 16 --> BIT FIELD REPRESENTATION OF SENSOR POSITIONS)
        public readonly byte PenBidiAlignmentValue;
        // COLOR PEN MONO SKEW ALIGNMENT (0 TO 4 --> BIT FIELD REPRESENTATION OF SENSOR POSITIONS)
        public readonly byte PenMonoSkew;

        // INSTALLED CARTRIDGE OEM ID (0=TORLAFEN, 1-255=OTHERS)
        public readonly ushort InstalledCartridgeOemID;
        // ALLOWED CARTRIDGES OEM ID (0=TORLAFEN, 1-255=OTHERS)
        public readonly ushort AllowedCartridgeOemID;
        public readonly byte HorizontalScanEnable;

        /// <summary>
        /// These three values are two-byte big-endian fields.
        /// </summary>
        public readonly ushort HorizontalScanStartOffset;
        public readonly ushort ScannedHorizontalOffset;
        public readonly ushort CapTimer;

        public readonly byte PenIdleTime;

        public readonly byte PresentCount;

        public readonly byte CutMarginForOverbleed;
        public readonly byte MaxTofSearchDistance;

        public readonly byte NumberLabelsPerWipe;

        public readonly byte FanOnTime;

        public readonly byte MinLoopCalibration;

        public readonly byte MidLoopCalibration;

        public readonly byte MaxLoopCalibration;

        /// <summary>
        /// This is a signed single byte, so a raw 0xFF reads as -1.
        /// </summary>
        public readonly sbyte PrintFeedSystemCorrection;

        // LX300+ warm shot feature
        //STM32's FIRMWARE VERSION
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] STM32FirmwareVersion;


        // LX300+ Warm Shot feature, >0 enables and sets distance to scan for Paper Out
        public readonly byte PaperOutCheckDistance;

        // LX300+ warm shot feature
        public readonly byte HorizontalEdgeScanSkipCount;

        //LX300+ has Vertical printlength tuning
        public readonly sbyte PrintLengthVerticalCorrection;

        /// <summary>
        /// Nine bytes that only hold SystemStatus and every later field at their offsets. Dropping
        /// them misaligns the rest of the reply.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public readonly byte[] Filler_1;
        // SYSTEM STATUS BYTE
        // SHIFT (DEVICE ID EXTRACTION) IS DONE PRIOR TO COMMAND EXECUTION
        public readonly char SystemStatus;
        // POWER ON OR POWER CYCLE ?
        // SYSTEM ERROR FLAG BYTES: SEE COLOR LABEL PRINTER FIRMWARE SPEC

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlags;

        /// <summary>
        /// CutterStatus is one byte, because char marshals as a single ANSI byte.
        /// </summary>
        public readonly char CutterStatus;

        public readonly byte CartridgeType;

        public readonly byte CartridgeStatus;

        public readonly ushort TotalColorPenChanges;

        public readonly ushort TotalMonoPenChanges;

        /// <summary>
        /// A four-byte big-endian counter. For example, 00 00 01 00 reads as 256.
        /// </summary>
        public readonly uint TotalNumberPrints;

        /// <summary>
        /// Each spit count is also four big-endian bytes.
        /// </summary>
        public readonly uint YellowSpits;

        public readonly uint MagentaSpits;
        public readonly uint CyanMonoSpits;

        public readonly byte AmbientTemp;

        public readonly byte HeadTemp;
        public readonly byte HeadTSROffset;

        public readonly byte HeadTSRValue;

        public readonly byte CartridgeCurrent;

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

        // CARRIER PANEL PASSED POSITION
        public readonly ushort CarrierPosition;

        /// <summary>
        /// Cut counts follow the same rule: four bytes for the total and two bytes since the last
        /// cleaning.
        /// </summary>
        public readonly uint TotalNumberOfCuts;

        public readonly ushort NumberOfCutsSinceLastCleaning;

        // MEDIA TAG NUMBER
        public readonly byte MediaTagNumber;
        // MEDIA REMAINING VALUE
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MediaRemainingValue;

        /// <summary>
        /// This follows the three media-remaining bytes, which stay a raw array because no field
        /// type matches a three-byte value. No conversion to the int taken by the media state
        /// records happens here. Nu_2 and Nu_3 matter only for their sizes of 2 and 6 bytes, which
        /// place the Syranex block.
        /// </summary>
        public readonly ushort Nu_2;

        /// <summary>
        /// A three-byte raw array, left unconverted.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] STM32FirmwareDate;

        /// <summary>
        /// Only the last three MAC octets appear in the reply.
        /// </summary>
        public readonly byte MacOctet4;

        public readonly byte MacOctet5;

        public readonly byte MacOctet6;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public readonly byte[] Nu_3;
        // -------------------- SYRANEX DATA --------------------

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] Syranex_TagSerialNumber;

        public readonly byte Syranex_DataValid;

        public readonly byte Syranex_TagDataRevision;

        public readonly byte Syranex_ConsumableType;

        /// <summary>
        /// The fixed 25-byte width of the part name is what positions Syranex_YNumber. A different
        /// SizeConst shifts every later Syranex field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public readonly char[] Syranex_PartName;

        public readonly uint Syranex_YNumber;

        public readonly ushort Syranex_BNumber;

        public readonly ushort Syranex_DieNumber;

        public readonly byte Syranex_MediaType;

        public readonly byte Syranex_LabelColorRed;

        public readonly byte Syranex_LabelColorGreen;

        public readonly byte Syranex_LabelColorBlue;

        /// <summary>
        /// The label dimensions and gaps are two-byte big-endian values.
        /// </summary>
        public readonly ushort Syranex_LabelHeight;

        public readonly ushort Syranex_LabelWidth;

        public readonly ushort Syranex_VGap;

        public readonly ushort Syranex_HGap;

        public readonly byte Syranex_LabelsAcross;

        public readonly byte Syranex_AreaCount;

        public readonly ushort Syranex_Area1Height;

        public readonly ushort Syranex_Area1Width;

        public readonly ushort Syranex_Area1VerticalOffset;

        public readonly ushort Syranex_Area1HorizontalOffset;

        public readonly byte Syranex_Area1Type;

        public readonly byte Syranex_SenseTypeBits;

        public readonly ushort Syranex_RepeatSpacing;

        public readonly ushort Syranex_CutPosition;

        public readonly ushort Syranex_LinerWidth;

        public readonly ushort Syranex_LeftOffset;

        /// <summary>
        /// The total and remaining quantities are four-byte big-endian values. For example, 00 00
        /// 03 E8 reads as 1000.
        /// </summary>
        public readonly uint Syranex_TotalQuantity;

        /// <summary>
        /// This is the last data field. Only the checksum byte and the end character follow it, so
        /// the struct ends two bytes later.
        /// </summary>
        public readonly uint Syranex_RemainingQuantity;

        // STATUS CHECKSUM
        public readonly byte Checksum;
        // STATUS END CHARACTER = 03h
        public readonly byte EndCharacter;
    }
}
