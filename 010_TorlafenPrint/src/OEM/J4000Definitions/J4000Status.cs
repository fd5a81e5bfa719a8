using Torlafen.Print.PrinterDefinitions.LX910;
using Torlafen.Print.Utilities;
using System.Runtime.InteropServices;

namespace Torlafen.Print.OEM.J4000Definitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, new[] { typeof(ushort), typeof(short), typeof(int), typeof(uint) })]
    public readonly struct J4000Status
    {
        /// <summary>
        /// Start character, should always be 0x24
        /// </summary>
        public readonly byte StartChar;

        /// <summary>
        /// Count of bytes in the message
        /// </summary>
        public readonly byte NumberOfMessageBytes;

        /// <summary>
        /// Make sure we are getting a status record, value should always be 'S'
        /// </summary>
        public readonly char RecordType;

        /// <summary>
        /// Always set to 3
        /// </summary>
        public readonly byte RecordNumber;

        /// <summary>
        /// The ASCII eighteen counts of the PGA version and Date as a ASCII strings
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionNumberAndDate;

        /// <summary>
        /// The firmware upgrade 16Bit Checksum
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] FirmwareChecksum;

        /// <summary>
        /// Current firmware version in binary format
        /// </summary>
        public readonly byte PgaVersion;

        /// <summary>
        /// Three ASCII numbers of the unique code representing the Serial Number, is a string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] UsbSerialNumber;

        /// <summary>
        /// Model Number
        /// </summary>
        public readonly byte ModelNumber;

        /// <summary>
        /// OEM ID
        /// </summary>
        public readonly byte OemId;

        /// <summary>
        /// Bit field for various System Mode flags
        /// </summary>
        public readonly SystemModeFlagsLX910 SystemMode;

        /// <summary>
        /// PC user offset from defaults
        /// </summary>
        public readonly sbyte UserTopOfFormOffset;

        /// <summary>
        /// PC user offset from defaults
        /// </summary>
        public readonly sbyte UserHorizontalOffset;

        /// <summary>
        /// PC user offset from defaults
        /// </summary>
        public readonly sbyte UserPresentOffset;

        /// <summary>
        /// PC user offset from defaults
        /// </summary>
        public readonly sbyte UserCutterOffset;

        /// <summary>
        /// Distance Factory Fine Tune of printer will be applied to all cards/labels (printed and unprinted) in Stacker #1, mm * 100
        /// </summary>
        public readonly ushort FactoryTopOfFormDistance;

        /// <summary>
        /// Distance Factory Fine Tune of printer will be applied to all cards/labels (printed and unprinted) in Stacker #1, mm * 100
        /// </summary>
        public readonly ushort FactoryHorizontalDistance;

        /// <summary>
        /// Distance Factory Fine Tune of printer will be applied to all cards/labels (printed and unprinted) in Stacker #1, mm * 100
        /// </summary>
        public readonly ushort FactoryPresentDistance;

        /// <summary>
        /// Distance the printer will feed the media after loading and measuring it minus xFactoryCutterDistance
        /// expressed in 128th's of an inch
        /// </summary>
        public readonly ushort FactoryCutterDistance;

        /// <summary>
        /// Amount printer will add or subtract to nominal expected value. Added to high threshold and subtracted from low:
        /// HighThreshold = 0xE0 + TOFsensorCalibrationValue
        /// LowThreshold = 0x20 - TOFsensorCalibrationValue
        /// </summary>
        public readonly byte TOFSensorCalibration;

        /// <summary>
        /// Amount printer will add or subtract to nominal expected value. Added to high threshold and subtracted from low:
        /// HighThreshold = 0xD0 + PaperOutCalibration
        /// LowThreshold = 0x25 - PaperOutCalibration
        /// </summary>
        public readonly byte PaperOutCalibration;

        /// <summary>
        /// Bit field:
        /// Top-of-Form sensor mode: Triggers on Black Band or White Space detection
        /// </summary>
        public readonly TopOfFormSensorModes TopOfFormSensorMode;

        /// <summary>
        /// Media Feed Mode: Fast vs. Fine
        /// </summary>
        public readonly StockPresentModes PresentMode;

        /// <summary>
        /// Time printer will wait, in hundredth of a second, after feeding before trying to feed again
        /// </summary>
        public readonly byte PresentDelay;

        /// <summary>
        /// Speed value the Media will be fed to the printer without any printing involved
        /// </summary>
        public readonly byte FeedSpeed;

        /// <summary>
        /// Speed value that Media will be fed with when printing is enabled
        /// </summary>
        public readonly byte PrintSpeed;

        /// <summary>
        /// Speed value the Media will be fed from present and cut position without any printing involved
        /// </summary>
        public readonly byte ReverseFeedSpeed;

        /// <summary>
        /// Distance from print start position
        /// </summary>
        public readonly ushort PenChangePosition;

        /// <summary>
        /// If set to 1, Printer detected that the two cartridges were switched and that a realignment may be needed
        /// </summary>
        public readonly byte PenAlignmentNeeded;

        /// <summary>
        /// Color pen enabled by stored alignment values
        /// </summary>
        public readonly byte PenColorNear;

        /// <summary>
        /// Color pen enabled by stored alignment values
        /// </summary>
        public readonly byte PenColorFar;

        /// <summary>
        /// Bi-directional print alignment value for current Printhead and Media
        /// </summary>
        public readonly byte PenBidiAlignmentValue;

        /// <summary>
        /// Automatic Monochrome pen alignment value
        /// </summary>
        public readonly byte PenMonoSkew;

        /// <summary>
        /// HP pen OEM ID detected
        /// </summary>
        public readonly ushort InstalledCartridgeOemID;

        /// <summary>
        /// HP pen OEM ID that printer was last set to
        /// </summary>
        public readonly ushort AllowedCartridgeOemID;

        /// <summary>
        /// Determines if pen scan is done
        /// </summary>
        public readonly byte HorizontalScanEnable;

        /// <summary>
        /// Distance between printed line and printable card edge, if autodetect is not enabled
        /// </summary>
        public readonly ushort HorizontalScanStartOffset;

        /// <summary>
        /// Resultant distance after horizontal autodetect scan
        /// </summary>
        public readonly ushort ScannedHorizontalOffset;

        /// <summary>
        /// 16:16 Floating Point seconds of active capping until the pen will enter the cap state (HP) or Sealed State (Preium), Active capping with both valves open must be disabled by setting this to zero (default = 64 seconds)
        /// </summary>
        public readonly ushort CapTimer;

        /// <summary>
        /// Idle time in minutes until the printer wipes and then caps the printhead again
        /// </summary>
        public readonly byte PenIdleTime;

        /// <summary>
        /// Count of cards/labels to print before waiting for firmware command to continue
        /// </summary>
        public readonly byte PresentCount;

        /// <summary>
        /// Distance in MM that the cutter is biased to miss the printed edge if the print is overbleeding
        /// </summary>
        public readonly byte CutMarginForOverbleed;

        /// <summary>
        /// Max Distance printer will look for TOF sensor after measuring media
        /// </summary>
        public readonly byte MaxTofSearchDistance;

        /// <summary>
        /// Counts of labels to print between pen wipes
        /// </summary>
        public readonly byte NumberLabelsPerWipe;

        /// <summary>
        /// How long to let the fan run after printing completes
        /// </summary>
        public readonly byte FanOnTime;

        /// <summary>
        /// Low point of temperature sensor
        /// </summary>
        public readonly byte MinLoopCalibration;

        /// <summary>
        /// Middle point of temperature sensor range
        /// </summary>
        public readonly byte MidLoopCalibration;

        /// <summary>
        /// High point of temperature sensor range
        /// </summary>
        public readonly byte MaxLoopCalibration;

        /// <summary>
        /// Print feed system correction. (mils)
        /// Card sensor is const 8 bits so the (sbyte) range can separated into +20 and -20 mil extensions
        /// This will allow the result to be from -3000 mils (-7.5 inches further from printhead) -3000 mils (7.5 inches closer to printhead)
        /// </summary>
        public readonly sbyte PrintFeedSystemCorrection;

        /// <summary>
        /// STM32 Firmware Version, same style as PGA
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] STM32FirmwareVersion;


        /// <summary>
        /// Moved to LS stack so we don't exceed 16 max args
        /// </summary>
        public readonly byte PaperOutCheckDistance;

        /// <summary>
        /// Moved to LS stack so we don't exceed 16 max args
        /// </summary>
        public readonly byte HorizontalEdgeScanSkipCount;

        /// <summary>
        /// Moved to LS stack so we don't exceed 16 max args
        /// </summary>
        public readonly sbyte PrintLengthVerticalCorrection;

        /// <summary>
        /// Filler to keep in line
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public readonly byte[] Filler_1;


        /// <summary>
        /// Defined elsewhere
        /// </summary>
        public readonly char SystemStatus;

        /// <summary>
        /// Defined elsewhere
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlags;

        public readonly char CutterStatus;

        /// <summary>
        /// Bit flags defining the media variant
        /// </summary>
        public readonly byte CartridgeType;

        /// <summary>
        /// Defined elsewhere
        /// </summary>
        public readonly byte CartridgeStatus;

        /// <summary>
        /// This count is used for tracking how many pen changes this printer has performed since the last CSR delivery,
        /// and is not changed by CSR, but by the firmware count of pen changes.
        /// </summary>
        public readonly ushort TotalColorPenChanges;

        /// <summary>
        /// Like the above variable, keeps track of pen changes for monochrome pens.
        /// </summary>
        public readonly ushort TotalMonoPenChanges;

        /// <summary>
        /// Total number of prints performed by this printer
        /// </summary>
        public readonly uint TotalNumberPrints;

        /// <summary>
        /// How many droplets of yellow ink have been ejected throughout the life of this printer, counting each time that digital wipe is performed.
        /// </summary>
        public readonly uint YellowSpits;

        /// <summary>
        /// How many droplets of magenta ink have been ejected throughout the life of this printer, counting each time that digital wipe is performed.
        /// </summary>
        public readonly uint MagentaSpits;

        /// <summary>
        /// How many droplets of cyan mono ink have been ejected throughout the life of this printer, counting each time that digital wipe is performed.
        /// </summary>
        public readonly uint CyanMonoSpits;

        /// <summary>
        /// Ambient temperature of thermal loop down at the pen, in hex-ademicals, eg 0x50 = 80 degrees F, 0x49 = 73 degrees F
        /// </summary>
        public readonly byte AmbientTemp;


        /// <summary>
        /// HP 45 only.  Head Temperature aquired from the actual I2C (Thermometer chip) during a Thermal Scan
        /// </summary>
        public readonly byte HeadTemp;

        /// <summary>
        /// Calibration variables from eeprom that have a fit from (-4) to (+10)
        /// </summary>
        public readonly byte HeadTSROffset;

        /// <summary>
        /// Calibration variables from eeprom that have a fit from (-4) to (+10)
        /// </summary>
        public readonly byte HeadTSRValue;

        /// <summary>
        /// Depending on the cartridge attached to the printer, the operating current of the cartridge may change. 
        /// In this case it is the cartridge resistance at the printing temperature.
        /// </summary>
        public readonly byte CartridgeCurrent;

        /// <summary>
        /// Media sensor status value, dependent on the media caddy type and its calibration.
        /// </summary>
        public readonly byte MediaStatus;

        /// <summary>
        /// Paper out sensor value.
        /// </summary>
        public readonly byte PaperOutSensorValue;

        /// <summary>
        /// by TOF Sensor, Use -3, -2, -1 values in PGA for 32bits as a 24bit Word
        /// </summary>
        public readonly byte TopOfFormSensorValue;

        /// <summary>
        /// From Calibration, Treat unit as a 16 bit incorporating the two 8 bit variables
        /// </summary>
        public readonly byte TopOfFormSensorLow;

        /// <summary>
        /// From Calibration, Treat unit as a 16 bit incorporating the two 8 bit variables
        /// </summary>
        public readonly byte TopOfFormSensorHigh;

        /// <summary>
        /// This will need to be configured at the Cutter Bed. 8-bit or various modes.
        /// </summary>
        public readonly byte AutoAlignmentSensorValue;

        /// <summary>
        /// Factory calibration variable
        /// </summary>
        public readonly byte AutoAlignmentSensorCalibration;

        /// <summary>
        /// That a defining job has been set by the processor marked as PGA Enabled, and is Working or Done.
        /// </summary>
        public readonly byte JobStatus;

        /// <summary>
        /// Definition of the sensor in Led Loop and Factory Alignment, Messages from PC side to get torn from input sensor
        /// </summary>
        public readonly byte AlignmentSensorCalibration;

        /// <summary>
        /// Speed the machine is running at now
        /// </summary>
        public readonly byte TestSpeedAverage;

        /// <summary>
        /// Duty cycle for Pwm for all layer calculation functions. Press tools and programming needs access to see card to solid ratio and adjust for any banding.
        /// </summary>
        public readonly byte TestPulseWidthModulationNominal;

        /// <summary>
        /// Appliable variable for test page pulse width modulation in addition to Testpwmnominal.
        /// </summary>
        public readonly byte TestPulseWidthModulationChange;

        /// <summary>
        /// Total number of encoder counts the cutter has moved since last time the printer was powered on.
        /// </summary>
        public readonly ushort CarrierPosition;

        /// <summary>
        /// Total number of cards/labels that have been cut by the cutter. This variable gets accumulated and is not reset by a firmware CSR command
        /// </summary>
        public readonly uint TotalNumberOfCuts;

        /// <summary>
        /// Variable to count how many cuts have been accomplished since last cleaning cycle
        /// </summary>
        public readonly ushort NumberOfCutsSinceLastCleaning;

        /// <summary>
        /// 1 = Roll # 1 Label stock, 2 = Roll #2 Label stock (Default) Color Label stock, 3 = Card Stock
        /// </summary>
        public readonly byte MediaTagNumber;

        /// <summary>
        /// in feet, high 2 bytes, high high unused
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MediaRemainingValue;

        /// <summary>
        /// Filler for future use
        /// </summary>
        public readonly ushort Nu_2;

        /// <summary>
        /// STM32 Firmware version, same style as the PGA variable
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] STM32FirmwareDate;

        /// <summary>
        /// The 4th octet, third number in the MAC Address this device has with Ethernet, or Wifi
        /// </summary>
        public readonly byte MacOctet4;

        /// <summary>
        /// The 5th octet, fourth number in the MAC Address this device has with Ethernet, or Wifi
        /// </summary>
        public readonly byte MacOctet5;

        /// <summary>
        /// The 6th octet, Fifth number in the MAC Address this device has with Ethernet, or Wifi
        /// </summary>
        public readonly byte MacOctet6;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public readonly byte[] Nu_3;

        /// <summary>
        /// 8 bytes of hexidec
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] Syranex_TagSerialNumber;

        public readonly byte Syranex_DataValid;

        /// <summary>
        /// Unimplemented revision of the tag data.
        /// </summary>
        public readonly byte Syranex_TagDataRevision;

        /// <summary>
        /// 0 = generic supply, 1 = Syranex label or tape, 2 = information medium (ie manual), 3 = Swag or ams print station cartridge
        /// </summary>
        public readonly byte Syranex_ConsumableType;

        /// <summary>
        /// Unimplemented part name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public readonly char[] Syranex_PartName;

        /// <summary>
        /// Format (printer) & Hawkeye device IDs assigned by ID (Factory)
        /// </summary>
        public readonly uint Syranex_YNumber;

        public readonly ushort Syranex_BNumber;

        public readonly ushort Syranex_DieNumber;

        /// <summary>
        /// 0 = unknown, 1 = card, 2 = continuous label, 3 = die cut label
        /// </summary>
        public readonly byte Syranex_MediaType;


        /// <summary>
        /// LAB reading for color of label variable definition.
        /// Red Value
        /// </summary>
        public readonly byte Syranex_LabelColorRed;

        /// <summary>
        /// Green Value
        /// </summary>
        public readonly byte Syranex_LabelColorGreen;

        /// <summary>
        /// Blue Value
        /// </summary>
        public readonly byte Syranex_LabelColorBlue;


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

        public readonly uint Syranex_TotalQuantity;

        public readonly uint Syranex_RemainingQuantity;

        public readonly byte Checksum;

        public readonly byte EndCharacter;
    }
}
