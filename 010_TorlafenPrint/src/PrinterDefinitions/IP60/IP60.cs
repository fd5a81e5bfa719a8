using System;
using System.Runtime.InteropServices;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.IP60
{
    public enum SystemStatus_IP60
    {
        Idle = (byte)'I',          // 'I' = ready to print but not printing
        Busy = (byte)'B',          // 'B' = pen check, auto align, or 1 of 3 cleans is active
        Printing = (byte)'P',      // 'P' = printing
        Paused = (byte)'W',        // 'W' = paused
        PowerUpCycle = (byte)'X',  // 'X' = Power up cycle 
        Unknown = (byte)'Y',       // 'Y' = Any event not covered by the above statuses
    }


    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    public unsafe struct IP60Status
    {
        public readonly byte StartChar;   /* < 0x5B  "[" */
        public readonly byte NumMesgBytes;  /* number of message bytes in message */
                                            /* do not include Start Character, Message length, or checksum	*/
        public readonly char RecordType;  /* Record type... always "S" */
        public readonly byte RecordNum;   /* Record number...always 0 */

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

        public readonly byte ModelNumber;   /* Enter 0x60?*/
        public readonly byte OEMID;     /* Hard coded value of 25. Reserved for OEM ID */
        public readonly SystemModeFlags SystemMode;     /* < System Mode flags >*/
        public readonly byte CartridgeType; /* Ink cartridge type  (only for printers with 1 cartridges) */
        public readonly char SystemStatus;  /* See above for values */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlag;   /* Error Flags above */
        public readonly TopOfFormSensorModes TOFSensorMode; /* Always 2 (2 = Multimode mode).  Never changes*/
        public readonly StockPresentModes PresMode;          /* 1= Switchable mode, 2 = Present or TOF mode  */
        public readonly byte PresentDelay;  /* Present Delay time in 10ms units */

        // Start HP Specific Fields
        /* USER OFFSETS These values have to be set by the user in .01 MM units */
        public readonly sbyte TOFOffset;    /* To correct for blank space or no blank space */
        public readonly sbyte HorzOffset;   /* to compensate for horz position variations */
        public readonly sbyte PresentOffset;    /* to compensate for present position*/
        public readonly sbyte CutterOffset; /* to compensate for cutter position */

        /* FACTORY OFFSETS */
        public ushort FactoryTOFOffset; /* FACTORY SET IN MM/10 UNIT with 20MM added to it (ie. 20.0 = 40)*/
        public ushort FactoryHorzOffset;    /* FACTORY SET IN CM/50 UNIT (ie. 20CM = (20/50)+1 = 1) */
        public ushort FactoryPresentOffset; /* FACTORY SET IN CM/50 UNIT */
        public ushort FactoryCutterOffset;  /* FACTORY SET IN MM/10 UNIT (ie. 20.0 = 20)*/

        public readonly byte TOFSensorCal;  /* Calouts when written. Range is 0 to 250.  Save value as read only */
        public readonly byte PaperOutCal;   /* Callouts when written. Range 0 to 250 Save value as read only */
                                            /* bitpacked status bits (bit0 is "P", bit 7 is "h"                  */
        public readonly MediaStatusIP60 PaperPresentFlag;  /* bit 7 always reads back 1 because the bit is var parity*/
                                                           /* bit 7 = parity bit for C1-C7 to keep num Cs always odd*/
        public readonly byte ClampStatus;   /* Latest read of clamp position '1' if open, '0' if closed*/
        public ushort CartridgeChanges; /* Number of Cartridge Changes */
        public ushort MonoCartridgeChanges; /*  Number of Mono Cartridge Changes  */
        public uint TotalPrints;    /* Total number of prints      */

        /* Magenta, Cyan and Yellow spit numbers */
        public uint YellowSpits; /* Total yellow spits done in a print */
        public uint MagentaSpits; /* Total magenta spits done in a print */
        public uint CyanMonoSpits; /* Total cyan/black spits done in a print */

        /* Carrier Speeds */
        public readonly byte FeedSpeed; /* Feed speed in inches per second (IPS)  */
        public readonly byte PrintSpeed;    /* Print speed in IPS */
        public readonly byte ReverseFeedSpeed;  /* Reverse speed in IPS */
                                                /*  b0-b5  Min is Xbyte, max is Xbyte*/
        public readonly CarrierStatus CartridgeStatus;  /* Cartridge status - A =all cartridges, B = Black, C = Cyan */
        public ushort CartridgeChangePos;   /* < Cartridge change position >*/

        /* Align Needed Records */
        public readonly byte LogIDCart1;    /* Cartridge 1 log ID */
        public readonly byte AlignNeededCart;   /* Cartridge 1 alignment status */
        public readonly byte AlignCMYKHorz;	/* CMYK Horz Alignment Aligned = 0  Needed = 1 */
        public readonly byte AlignCMYKVert;	/* CMYK Vert Alignment Aligned = 0  Needed = 1 */
        public readonly byte AlignColorNearBidi;	/* Color Near Bidi Alignment Aligned = 0  Needed = 1  */
        public readonly byte AlignColorFarBidi;	/* Color Far Bidi Alignment Aligned = 0  Needed = 1  */
        public readonly byte AlignBlackBidi;	/* Black Bidi Alignment  Aligned = 0  Needed = 1  */
        public readonly byte AlignSkew;		/* Skew alignment  Aligned = 0  Needed = 1  */

        public ushort CartridgeOEMID;   /* Cartridge Number Reads 0 or 25 */
        public ushort CartridgeOEMIDAllowed;    /* Number 25 which is the only cartridge number that will print. */

        /* Horizontal Scan */
        public readonly byte HorizontalScanEnabled; /* Horizontal scan enabled (0 = enabled, 1 = disabled). */
        public ushort HorizontalScanOffset; /* Horizontal scan offset. */
        public ushort ScannedHorizontalOffset;   /* < Returns the scanned horizontal offset. >*/
        public readonly byte AmbientTemp;   /* Ambient temperature in Celsius + 50 */
        public readonly byte HeadTemp;      /* Head temp in Celsius + 50 */
        public readonly byte HeadTSROffset; /* CSR Offset */
        public readonly byte HeadTSRValue;  /* TSR Value */
        public readonly byte CartridgeCurrent;  /* Cartridge Current*/
        public readonly byte TOFSensorValue;    /* ADC value--typically this is high value. 8 bit value so Xbit  e.g Xbyte */
        public readonly byte PaperOutValue; /* ADC value */
        public readonly byte AASensorValue; /* Auto alignment ADC value */
        public readonly byte AASensorCal;   /* Auto alignment ADC low value + 0.06V * 255/5 = calibration value */
        public ushort CapTimer; /* cap timer in 0.1 seconds. 5 minutes = 3000 tenths of seconds */
        public readonly byte PenIdleTime;   /* Min idle time before pen knocks over scale. 25 =  25   */
        public readonly byte PresentCount;         /* Present Counter */
        public readonly byte JobStatus; /* 0x80, Printing, wiping, submitting */
                                        /*       0x40, last label read detected */
                                        /*       0x20, END OF JOB printing */
                                        /*       0x10, Job started, doing top of form */
                                        /* 0 = Reset, Powerup, Calibration, Nothing going on */
        public readonly byte EndOfRollCheckLength;  /*How far to feed past media out to make sure it's not there */
        public readonly byte CutterMargin;  /* How much to the left of cut line to look for end of roll */
        public readonly byte MaxTOFSearchDistance;  /* Max distance printer will look for first label's TOF */
        public readonly byte NumLabelsPerWipe;  /* Not used - must be set to 0 */
        public readonly byte SensorLowTOF;  /* TOF - not used - must be set to 0 */
        public readonly byte SensorHighTOF; /* TOF - not used - must be set to 0 */
        public readonly byte FanOnTime; /* Fan on time */
        public readonly byte MinLoopCal;    /* MTD callout */
        public readonly byte MidLoopCal;    /* MTD callout */
        public readonly byte MaxLoopCal;    /* MTD callout */
        public readonly sbyte PrintAdvanceCorrection;   /* PRINT ADVANCE TYPE CORRECTION - HORIZONTAL OFFSET */
        public ushort STMicroFW;    /* Reads back STMicro1, STMicro2 firmware letters, eg. "A$", which is converted from UnicodeToAsciiUsc2 */
        public readonly byte PaperOutDistance; /*  Paper Out dist in label edges to use as POR backup detector  5989*/
        public readonly byte EdgeScanLabels;    /* How many labels to EdgeScan settings */
        public readonly sbyte PrintLengthCorrection;     /* Advanced Correction - Vertical Offset */
        public readonly byte PaperOutVoltageCheck;    /* Voltage used in the mechanical sequence to check for paper out. Values 180-244.  This value will fail at 244 until calibration of paper out sensor is done.                         5998*/
        public readonly byte PrintDryingTime; /* 0 to 10 tenths of a second */
        public readonly byte RollPullSpeed; /* 0 to 10 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public readonly byte[] FillerA;    /* Place holder for new items */
        public readonly byte AlignSensorCalibration; /* Align sensor calibration value */
        public readonly byte TestCycleAVGSpeed; /* Speed in ips.  0 to 240 */
        public readonly byte TestCyclePWMNominal; /* Nominal carriage motor setting - pulse width modulation - 0 to 50 */
        public readonly byte TestCyclePWMVariation; /* Variation in carriage motor setting - pulse width modulation - 0 to 50 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public readonly byte[] FillerB;
        public readonly byte STM32Spare;   /* < Set to 22 for IP60 or hex 16 >(2C57544D33325F534D384C424742322042523022333037 P2_STMicro = ),*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] STM32FirmwareVersion;
        public readonly byte MediaPartNumber; /* < Media partnum could be between 2 and 86 inclusive> */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MediaLengthRemaining;  /* Stock Length Remaining hours:mins:seconds.  Always 0 */
        public ushort StartingMediaLength; /* Starting media length to multiply by 10 and read back. Always 0 */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public readonly byte[] FillerSTMicro;
        public readonly byte Checksum;
        public readonly byte EndChar;    /* < 0x5D >*/
    }

    [Flags]
    public enum SystemModeFlags : byte
    {
        CutterSystem = 0x01,          /* 0 = Top-of-form, 1 = Presentation */
        FeedPrintLength = 0x02,       /* 0 = print length, 1 = feed length */

        //
        // HP Specific Flags
        //
        InitFeedOnPOR = 0x10,     // Initial Media Feed If TOF sensor is blocked with the label edge when power has been turned off or the printer driver has been closed, 
                                   // Then when the printer is turned on, a label feed will occur. 
                                   // When the printer begins feeding, you’ll hear the motor feed noise stop, then you’ll hear the clutch, then the clutch stop noise and then the print motor feed noise for a short period of time.
                                   // This sequence will repeat until a new label’s edge is found or the Max TOF seek distance is reached.
                                   // SYS_FLAG 1 = Enabled, 0 = Disabled, bit = 0x10
        DoCutOnFirstTOFEdge = 0x20,  //SYS_FLAG Don't Cut First Label - This will use TITAN’s Suppress First Cut User Preference and will apply to roll-to-roll printing only (not label print modes) 
        ShowAlignmentNeeded = 0x80
    }

    //
    // HP PAPER STATUS FOR PREDIGEST, IP-60 next generation
    //
    [Flags]
    public enum MediaStatusIP60 : byte
    {
        NoStatus = 0,

        //
        // HP SPECIFIC FLAGS
        //
        PaperIn = 0x01,				// Paper in the system
        PaperAtTOF = 0x02,				// Paper at TOF begin ready for print
        TOFCalibrated = 0x04,				// TOF Calibration in progress 
        PastPORHandling = 0x10,				// Paper was past por reading. 
        LabelEdgeFound = 0x20,				// Label edge was found with the gap detected in POR process.
        TOFBusy = 0x40,				// OR Presentation SystemBusy
        PaperPresented = 0x80				// Paper ready for printing.
    }

    //
    // ERROR STATUS FLAGS
    //
    [Flags]
    public enum ErrorFlags_IP60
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
        EndOfRoll = (0x1 << 9),
        PenDataError = (0x1 << 10),
        PrintImageOutOfBounds = (0x1 << 11),
        AmbientTempOutOfRange = (0x1 << 12),
        PenShort = (0x1 << 13),
        ModelNumberError = (0x1 << 14),
        WiperError = (0x1 << 18),
        STMicroSystemError = (0x1 << 19)
    }

}
