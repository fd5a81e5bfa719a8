using System;
using System.Runtime.InteropServices;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.LX500
{
    internal enum SystemStatus_LX500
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
    public unsafe struct LX500Status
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

        public readonly byte ModelNumber;   /* Enter 10 for LX500 */
        public readonly byte OEMID;     /* Hard coded value of 25. Reserved for OEM ID */
        public readonly SystemModeFlagsLX500 SystemMode;     /* < System Mode flags >*/
        public readonly byte CartridgeType; /* Ink cartridge type  (only for printers with 1 cartridges) */
        public readonly char SystemStatus;  /* See above for values */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlag;   /* LX500 Error Flags above */
        public readonly TopOfFormSensorModes TOFSensorMode; /* Always 2 (2 = Multimode mode).  Never changes*/
        public readonly StockPresentModes PresentMode;          /* 1= Switchable mode, 2 = Present or TOF mode  */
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
        public readonly MediaStatusLX500 PaperPresentFlag;  /* bit 7 always reads back 1 because the bit is var parity*/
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
        public readonly byte PaperOutSensorValue; /* ADC value */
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
        public ushort EndOfRollCheckLength;  /*How far to feed past media out to make sure it's not there */
        public readonly byte MaxTOFSearchDistance;  /* Max distance printer will look for first label's TOF */
        public readonly byte NumLabelsPerWipe;  /* Not used - must be set to 0 */
        public ushort RfidAntennaPosition; /* RFID Label Tracking feature No longer used */
        public readonly byte RfidAntennaUserOffset; /* RFID Label Tracking feature No longer used */
        public readonly byte UnPresentDestination; /* Where the paper goes when unpresented. First byte until the vertical adder */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] STM32FirmwareVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Filler;
        public readonly byte Checksum;     /* < Checksum for the entire record is summation by 8 bits of data between and including */
                                           /* Start Character (#5) and chars before check sum.  */
        public readonly byte EndChar;      /* < ASCII 0x5D  "]" */
    }

    public enum MediaType : byte
    {
        RollStock = 0,
        Other = 1
    }

    [Flags]
    public enum SystemModeFlagsLX500 : byte
    {
        CutterSystem = 0x01,          /* 0 = Top-of-form, 1 = Presentation */
        NoUnpresentAfterCut = 0x02, /* Do not unpresent after presenting and cutting */
        EnableLidSwitch = 0x04, /* Enable the Lid Switch */
        EnableEndOfRollDetection = 0x08, /* End of Roll Detection */

        //
        // HP Specific Flags
        //
        InitFeedOnPOR = 0x10, DoCutOnFirstTOFEdge = 0x20, DoExtendedPresentOnCoverOpen = 0x40, SuppressAlignmentNeededFlag = 0x80
    }


    //
    // HP PAPER STATUS FOR PREDIGEST, LX500
    //
    [Flags]
    public enum MediaStatusLX500 : byte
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
    // ERROR STATUS FLAGS - The following list is current as of 1.16
    //
    [Flags]
    public enum ErrorFlagsLX500
    {
        None = 0,

        PaperOut = (0x1 << 0),
        InkLow = (0x1 << 1),
        TofEdgeSensingError = (0x1 << 2),
        LifterSystemError = (0x1 << 3),
        CarrierStall = (0x1 << 4),
        CoverIsOpen = (0x1 << 5),
        PenTypeError = (0x1 << 6),
        FeedStall = (0x1 << 7),
        CarrierServoError = (0x1 << 8),
        PenDataError = (0x1 << 10),
        PrintImageOutOfBounds = (0x1 << 11),
        AmbientTempOutOfRange = (0x1 << 12),
        PenShort = (0x1 << 13),
        ModelNumberError = (0x1 << 14),
        BufferOverrunError = (0x1 << 15)
    }
}
