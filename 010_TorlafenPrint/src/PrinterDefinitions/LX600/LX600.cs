using System;
using System.Text;
using System.Runtime.InteropServices;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.LX600
{
    internal enum SystemStatus_LX600
    {
        Idle = (byte)'I',                // 'I' = ready to print but not printing
        Busy = (byte)'B',                // 'B' = pen check, auto align, or 1 of 3 cleans is active
        Printing = (byte)'P',            // 'P' = printing
        CoverOpen = (byte)'C',           // 'C' = Cover Open
        Paused = (byte)'W',              // 'W' = paused
        PowerUpCycle = (byte)'X',        // 'X' = Power up cycle 
        PreparingPrint = (byte)'p'       // 'p' = Preparing the print (Job is spooled, everything moving fine but waiting to start a print right now)
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    public unsafe struct LX600Status
    {
        public readonly byte StartChar;   /* < 0x5B  "[" */
        public readonly byte NumMesgBytes;  /* number of message bytes in message */
                                            /* do not include Start Character, Message length, or checksum	*/
        public readonly char RecordType;  /* Record type... always "S" */
        public readonly byte RecordNumber;   /* Record number...always 0 */

        /* Record number 0 starts here */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionDate;   /* ASCII */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] ChecksumFW; /* Firmware checksum */
        public readonly byte PGAVersion;    /* PGA Version number	*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] USBSerialNum; /* Last 4 characters of serial number when serial number is not initialized,*/
                                             /* this will show "0000", else for example "1A2B"		 				*/
                                             /* The first character can only be a hexadecimal number from 0 thru F 	*/

        public readonly byte ModelNumber;   /* Enter 0x70 for LX600 */
        public readonly byte OEMID;     /* Hard coded value of 25. Reserved for OEM ID */
        public readonly SystemModeFlagsLX600 SystemMode;     /* < System Mode flags >*/
        public readonly sbyte UserTOFOffset;    /* To correct for blank space or no blank space */
        public readonly sbyte Nu_1;             /* = 0 */
        public readonly sbyte UserCutterOffset; /* < to compensate for cutter position >*/
        public readonly sbyte Nu_2;             /* not used. set to 0 */
        public readonly ushort FactoryTOFDistance;  /* < Factory set TOF Distance. fluidlibGetTOFDistCM error return if value = 0 >*/
        public readonly ushort Nu_3;             /* not used. set to 0 */
        public readonly ushort FactoryCutterDistance;   /* < Factory set Cutter Distance. fluidlibGetCutterDistance error return if value = 0 >*/
        public readonly ushort Nu_4;             /* not used. set to 0 */
        public readonly byte TOFSensorCal;  /* Calouts when written. Range is 0 to 250.  Save value as read only */
        public readonly byte PaperOutCal;   /* Callouts when written. Range 0 to 250 Save value as read only */
                                            /* bitpacked status bits (bit0 is "P", bit 7 is "h"                  */
        public readonly TopOfFormSensorModes TOFSensorMode; /* INTERNAL - Always 2 (2 = Multimode mode).  Never changes*/
        public readonly StockPresentModes PresentMode;          /* 1= Switchable mode, 2 = Present or TOF mode  */
        public readonly byte PresentDelay;  /* Present Delay time in 10ms units */
        public readonly byte FeedSpeed; /* Feed speed in inches per second (IPS)  */
        public readonly byte PrintSpeed;    /* Print speed in IPS */
        public readonly byte ReverseFeedSpeed;  /* Reverse speed in IPS */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] Filler_1;
        public readonly byte AlignNeededCartridge; /* Cartridge 1 alignment status */
        public readonly byte AlignColorNearBidi;	/* Color Near Bidi Alignment Aligned = 0  Needed = 1  */
        public readonly byte AlignColorFarBidi;	/* Color Far Bidi Alignment Aligned = 0  Needed = 1  */
        public readonly byte AlignBlackBidi;	/* Black Bidi Alignment  Aligned = 0  Needed = 1  */
        public readonly byte AlignSkew;		/* Skew alignment  Aligned = 0  Needed = 1  */
        public readonly ushort CartridgeOEMID;   /* Cartridge Number Reads 0 or 25 */
        public readonly ushort CartridgeOEMIDAllowed;    /* Number 25 which is the only cartridge number that will print. */
        public readonly byte HorizontalScanEnabled; /* Horizontal scan enabled (0 = enabled, 1 = disabled). */
        public readonly ushort HorizontalScanOffset; /* Horizontal scan offset. */
        public readonly ushort ScannedHorizontalOffset;   /* < Returns the scanned horizontal offset. >*/
        public readonly ushort CapTimer;      /* < The cap timer value in 0.1 seconds >*/
        public readonly byte PenIdleTime;   /* min 0 maximum 255(0.1 second) The idle time before a disengage can occur*/
        public readonly byte PresentCount;         /* no meaning for printers, returns 0 */
        public byte CutterMargin; /* How much to the left of cut line to look for end of roll */
        public readonly byte MaxTOFSearchDistance;  /* Max distance printer will look for first label's TOF */
        public readonly byte NumLabelsPerWipe;  /* Not used - must be set to 0 */
        public readonly byte FanOnTime;  /* Fan ON time */
        public readonly sbyte XYAdjustment;    /* Single byte adjustment source never changes. Usually 0 but will be FF if the factory vertical offset is negative*/
        public readonly sbyte UserXyAdjustment;    /* user vertical adjustment  Usually 0 but will be FF if the user vertical offset is negative*/
        public readonly byte Filler_2;     /* Not used */
        public readonly sbyte PrintAdvanceCorrection;   /* Print Advance Correction - Horizontal Offset for the scanning process only*/
        public readonly ushort STMicroFW;    /* Reads back STMicro1, STMicro2 firmware letters, eg. "A$", which is converted from Unicode for Ascii USC-2 */
        public readonly byte PaperOutDistance;  /*  Paper Out distance to use as POR backup detection */
        public readonly byte EdgeScanLabels;    /* How many labels to EdgeScan settings */
        public readonly sbyte PrintLengthCorrection;    /* Advanced Correction - Vertical Offset */
        public readonly byte PaperOutCheckVoltage;  /* Voltage used in the mechanical sequence to check for paper out.*/
        public readonly byte KnifeCuttingPressure;  /* Knife Preassure always 0 for the LX600 */
        public readonly sbyte KnifeRightToLeftPressureOffset;    /* Knife Right To Left Pressure Offset*/
        public readonly sbyte KnifeLeftToRightPressureOffset;    /* Knife Left To Right Pressure Offset*/
        public readonly sbyte KnifeforwardPressureOffset;    /* Knife forward Right To Left Pressure Offset*/
        public readonly sbyte KnifeReversePressureOffset;    /* Knife Reverse Left To Right Pressure Offset*/
        public readonly sbyte PlotToPrintHorizontalOffset;   /* Offset Horizontal */
        public readonly sbyte PlotToPrintVerticalOffset;
        public readonly byte ExtraLabelGapAdder;    /* Used for some specialty printing such as square labels */
        public readonly byte FeedRollSpeed; /* The speed of the feed roll. */
        public readonly byte CutterFeedSpeed; /* The speed of the cutter head. */
        public readonly byte CutterCarrierSpeed; /* The speed of the cutter carrier. */
        public readonly byte KnifePressureOffsetCalibration;    /* Knife Pressure Offset Calibration =0 */
        public readonly sbyte UserKnifePressureOffset;    /* Knife Pressure Offset = 0 */
        public readonly sbyte UserHorzOffset;   /* to compensate for horz position variations */
        public readonly ushort FactoryHorzDistance;   /* FACTORY SET IN CM/50 UNIT (ie. 20CM = (20/50)+1 = 1) */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly byte[] FillerA;
        public readonly char SystemStatus;  /* 'I' = Printer is connected and is in an idle state waiting for a job*/
                                            /*  'B' = Printer is connected and is in a busy state performing a command or a print is in progress.*/
                                            /*  'P' = Printer is connected and a print is in progress.  */
                                            /*  'C' = Printer is connected and has a cover open */
                                            /*  'W' = Printer is connected and is waiting/paused because no ribbon is present, no stock is present or something that prevents printing.*/
                                            /* 'X' = Power up cycle */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlag;   /* < Error Flags Error Flags above >*/
        public readonly char CutterStatus;  /* Char P =parked where printed, I = ready for use  Positions A to O are left of the cut line and P through Z are right of the cut line.  */
        public readonly byte CartridgeType; /* always set to 1 for LX TIJ */
        public readonly CarrierStatus PenStatus;  /* Cartridge status - A =all canister, B = Black, C = Cyan, M = Magenta, Y = Yellow.  */
        public readonly ushort CartridgeChanges;    /* No meaning for printers, returns 0 */
        public readonly ushort MonoCartridgeChanges;    /* number of black changes */
        public readonly uint TotalPrints;   /* The number of prints the printer has done over its lifetime*/
        public readonly uint YellowSpits;   /* Total amount of  yellow spits values per print */
        public readonly uint MagentaSpits;  /*  Total amount of  magenta spits values per print. */
        public readonly uint CyanMonoSpits; /* Total amount of  CyanMono spits values per print. */
        public readonly byte AmbientTemp;   /* Ambient temperature in Celsius + 50 */
        public readonly byte HeadTemp;      /* Head temp in Celsius + 50 */
        public readonly byte HeadTsrOffset; /* CSR Offset unused*/
        public readonly byte HeadTsrValue;  /* TSR Value unused*/
        public readonly byte CartridgeCurrent;  /* Cartridge Current*/
        public readonly MediaStatusLX600 MediaStatus;  /* Paper Present STATUS Flag */
        public readonly byte PaperOutSensorValue;     /* ADC value */
        public readonly byte TofSensorValue;    /* ADC value--typically this is high value. 8 bit value so Xbit  e.g Xbyte */
        public readonly byte TofSensorLow;    /* The calibration value returned */
        public readonly byte TofSensorHigh;    /* The calibration value returned */
        public readonly byte AASensorValue;    /* Auto alignment ADC value */
        public readonly byte AASensorCalibration; /* Auto alignment ADC low value + 0.06V * 255/5 = calibration value */
        public readonly JobStatusLX600 JobStatus; /* Status of the printer during a job */
        public readonly byte AlignmentSensorCalibration;  		/* Align sensor calibration value */
        public readonly byte TestSpeedAverage;   /* This is for future use lx600=actual speed*/
        public readonly byte TestPwmNominal;  /* This is for future lx600=Max PWM */
        public readonly byte TestPwmChange;     /* This is for future use lx600=Diff PWM*/
        public readonly ushort CarrierPosition;   /* The Carriage postion on the cutter */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public readonly byte[] MediaID;  /* Media Unique ID, Laser IDs 8 char array */
        public readonly WarningStatusLX600 WarningStatus; /* Various warning conditions detected during a job or command */
        public readonly uint TotalLinearInchesCut; /* The number of inches the printer cut. Enables counting up to 4 billion inches */
        public readonly uint TotalLabelsCut; /* Total number of labels cut */
        public readonly byte SolenoidCurrentValue; /* Solonoid Current. milliamps */
        public readonly TopOfFormSensorModes SensorModeCurrentValue; /*Top of form sensor mode. Shows which mode the TOF sensor is currently in. */
        public readonly uint TotalPizzaWheelCuts; /* Number of cuts since manufacturing (Lifetime value, resettable only via factory configure) */
        public readonly ushort PizzaWheelCutsSinceReset; /* Number of cuts since last time the reset procedure was performed. Defaults to 0 before the first reset. */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public readonly byte[] FillerB;
        public readonly byte Stm32Spare;   /* < Set to 22 for LX600 or hex 16 >(2C57544D33325F534D384C424742322042523022333037 P2_STMicro = ),*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDate;    /* Firmware Date */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] STM32FirmwareVersion;
        public readonly byte MediaPartNumber; /* < Media partnum could be between 2 and 86 inclusive> */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MediaLengthRemaining;
        public readonly ushort StartingMediaLength; /* Starting media length to multiply by 10 and read back. */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public readonly byte[] FillerSTMicro;

        public readonly byte Checksum;     /* < Checksum for the entire record is summation by 8 bits of data between and including */
                                           /* Start Character (#5) and chars before check sum.  */
        public readonly byte EndChar;      /* < 0x5D  "]" */
    }

    [Flags]
    public enum MediaStatusLX600 : byte
    {
        NoStatus = 0,
        PaperIn = 1 << 0,  /* media being loaded, must not be at sensors */
        AtTOFReadyForPrint = 1 << 1,  /* media is at the TOF sensor and ready for printing */
        TofCalibrated = 1 << 2,  /* TOF was performed  */
        b3 = 1 << 3,  /*TOF busy. TOF handling - examine status field between 0 < b6 < 2*/
        b4 = 1 << 4,  /* article indication, paper removed, TOF handling, etc. Temporary */
        LabelEdgeFound = 1 << 5,  /* set true when edge detection occurs - where the paper was before removal. Cleared when media at TOF and ready to print, SetPrinterSystemParams*/
        TofOrPresentSystemBusy = 1 << 6,  /* Media sensors busy until you set this back to 0. 0 when media out of printer. */
        LabelPresented = 1 << 7,  /* to distinguish between Large gap when clamped and paper out or present gap when unclamped - local var */
    }

    [Flags]
    public enum SystemModeFlagsLX600 : byte
    {
        CutterSystem = 0x01,      // SYS_FLAG  0 = No Cutter, 1 = Has Cutter
        FeedPrintLength = 0x02,   // SYS_FLAG  0 = printlength, 1 = feed length

        // INTERNAL: applied based on other params
        InitFeedOnPOR = 0x10, // SYS_FLAG  1 = Enabled, 0 = Disabled, bit = 0x10
        DoNotCutFirstTOF = 0x20,      // SYS_FLAG  Don't Cut First Label - This will use TITAN’s Suppress First Cut User Preference and will apply to roll-to-roll printing only (not label print modes) 
        SuppressAlignmentNeededFlag = 0x80
    }

    [Flags]
    public enum WarningStatusLX600 : byte
    {
        InkIsLow = 1 << 0,  /* During ink replacing the color is low- reports in IOTL via IPP - event id 39  Cartridge is getting low.. user should change. */
        MediaChipNotPresent = 1 << 1 /* report as IOTL event via IPP. event id 40 - No laser chip on media.. user should change. */
    }

    [Flags]
    public enum JobStatusLX600 : byte
    {
        FirstCutPerformed = 1 << 0,
        b1 = 1 << 1, b2 = 1 << 2,
        EndOfRollDetected = 1 << 3,
        JobBusy = 1 << 4, b5 = 1 << 5, b6 = 1 << 6,
        JobPrinting = 1 << 7
    }


    //
    // ERROR STATUS FLAGS - The following list is current as of 1.20.01
    //
    [Flags]
    public enum ErrorFlagsLX600
    {
        None = 0,

        PaperOut = (0x1 << 0),
        InkLow = (0x1 << 1),
        TofEdgeSensingError = (0x1 << 2),
        InkEmpty = (0x1 << 3),
        CarrierStall = (0x1 << 4),
        CutterError = (0x1 << 5),
        PenTypeError = (0x1 << 6),
        FeedStall = (0x1 << 7),
        CarrierServoError = (0x1 << 8),
        CamLiftError = (0x1 << 9),
        PenDataError = (0x1 << 10),
        PrintImageOutOfBounds = (0x1 << 11),
        AmbientTempOutOfRange = (0x1 << 12),
        PenShort = (0x1 << 13),
        ModelNumberError = (0x1 << 14),
        CoverIsOpen = (0x1 << 15),
        StallDuringXYCutting = (0x10000),
        MediaChipError = (0x20000),
        PaperEdgeScanError = (0x40000),
        WiperError = (0x400000),
        STMicroSystemError = (0x0800000),   //a new error flag in LX600 for the 9mm label support. STMicro system error. 
    }
}
