using System;
using System.Runtime.InteropServices;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.PrinterDefinitions.LX3000
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, typeof(ushort), typeof(short), typeof(int), typeof(uint))]
    public readonly unsafe struct LX3000Status
    {
        public readonly byte StartChar;   /* < 0x5B  "[" */
        public readonly byte NumberOfMessageBytes;  /* number of message bytes in message							 */
                                                    /* do not include Start Character, Message length, or checksum	 */
        public readonly char RecordType;  /* Record type... always "S" */
        public readonly byte RecordNumber;   /* Record number...always 0 */

        /* Record number 0  */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionNumberAndDate;   /* ASCII */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] FirmwareChecksum; /* Firmware checksum */
        public readonly byte PgaVersion;    /* Pga VERSION NUMBER	*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] UsbSerialNumber; /* Last 4 characters of serial number when serial number is not initialized,*/
                                                /* this will show "0000", else for example "1A2B"		 				*/
                                                /* The first character can only be a hexadecimal number from 0 thru F 	*/
        public readonly byte ModelNumber;   /* Enter 0x60 or 0x61 */
        public readonly byte OemId;     /* Hard coded value of 25. Reserved for OEM ID */
        public readonly SystemMode SystemMode;     /* < bit 0 Not Used >                           */
                                                   /* < bit 1 = AA done once per job >			      */
                                                   /* < bits 2-3 = PGBA Speed default = 0   */
                                                   /* < bit 4 = 0 > (New TOF mode) 1 = multi mode  */
                                                   /* < bit 5 = 1 disable unwinder > 			      */
                                                   /* < bit 6 = 1 Stop job on ink low >			    */
                                                   /* < bit 7 = 1 report align needed flag >		  */
        public readonly sbyte UserTopOfFormOffset;    /* To correct for blank space or no blank space */
        public readonly sbyte UserHorizontalOffset;   /* to compensate for horz position variations */
        public readonly sbyte UserPresentOffset;    /* to compensate for present position*/
        public readonly sbyte UserCutterOffset; /* to compensate for cutter position */
        public readonly ushort FactoryTopOfFormDistance;   /* Factory set TOF Distance. prSysError return if value is 0*/
        public readonly ushort FactoryHorizontalDistance;   /* Factory set Horizontal Distance. */
        public readonly ushort FactoryPresentDistance;  /* Factory set Present Distance. prSysError return if value is 0*/
        public readonly ushort FactoryCutterDistance;   /* Factory set Cutter Distance. prSysError return if value is 0*/
        public readonly byte TOFSensorCalibration;    /* The calibration value set for the top of form mode */
        public readonly byte PaperOutCalibration;    /* The calibration value set for the paper out sensor value  returns 0 if not calibrated*/
        public readonly TopOfFormSensorModes TopOfFormSensorMode;    /* Tof mode. tofSingleMode = 0, tofMultiMode = 2 */
        public readonly StockPresentModes PresentMode;      /* The Present mode. switchableMode = 1, presentMode = 2 */
        public readonly byte PresentDelay;      /* Present Delay time in 10ms units */
        public readonly byte FeedSpeed;     /* Feed speed in inches per second (IPS) */
        public readonly byte PrintSpeed;    /* Print speed in IPS */
        public readonly byte ReverseFeedSpeed;  /* Reverse speed in IPS */
        public readonly ushort PenChangePosition;      /* < Returns back the last pen change position of the pen change motor horizontal carriage position>*/
        public readonly byte PenAlignmentNeeded;    /* Pen Alignment Needed Flag. Reserved */
        public readonly byte Nu_1;   /* not used. set to 0 */
        public readonly byte Nu_2;   /* not used. set to 0 */
        public readonly byte PenBidiAlignmentValue;  /* Pen Bidi Alignment Value. Reserved*/
        public readonly byte Nu_3;     /* The device ID of the currently installed print cartridge.*/
        public readonly ushort InstalledCartridgeOemID;     /* The  factory device ID of the print cartridge. Reserved*/
        public readonly ushort AllowedCartridgeOemID;     /* The allowed factory device ID. Reserved*/
        public readonly byte HorizontalScanEnable;   /* Horizontal scan enable flag. Always 0 for LX3000*/
        public readonly ushort HorizontalScanStartOffset;   /* Horizontal scan position, start reading back from the end of media. Always 0 for LX3000*/
        public readonly ushort ScannedHorizontalOffset;  /* This is the edge location of the media taken from the reverse scan. Always 0 for LX3000 */
        public readonly ushort CapTimer;      /* The cap timer value in 0.1 seconds */
        public readonly byte PenIdleTime;   /* min 0 maximum 255(0.1 second) The idle time before a disengage can occur*/
        public readonly byte PresentCount;         /* no meaning for printers, returns 0 */
        public readonly byte CutMarginForOverbleed;   /* The horizontal position from which to look for the end of media */
        public readonly byte MaxTofSearchDistance;       /* Max distance printer will look for first label's TOF  */
        public readonly byte NumberLabelsPerWipe;  /* Not used - must be set to 0 */
        public readonly byte FanOnTime;  	  /* Fan ON time */
        public readonly byte MinLoopCalibration;    /* MTD callout. Calibation value for minimum user label size */
        public readonly byte MidLoopCalibration;    /* MTD callout. Calibation value for medium user label size */
        public readonly byte MaxLoopCalibration;    /* MTD callout. Calibation value for maximum user label size*/
        public readonly sbyte PrintFeedSystemCorrection;   /* Print Advance Correction - Horizontal Offset for the scanning process only*/
        public readonly ushort STMicroFirmwareNumber;    /* number of the STMicro firmware */
        public readonly byte PaperOutCheckDistance; /*  Paper Out distance to use as POR backup detection */
        public readonly byte HorizontalEdgeScanSkipCount;    /* How many labels to EdgeScan settings */
        public readonly sbyte PrintLengthVerticalCorrection;    /* Advanced Correction - Vertical Offset */
        public readonly byte PaperOutCheckVoltage;  /* Voltage used in the mechanical sequence to check for paper out.*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public readonly byte[] Filler_1;
        public readonly char SystemStatus;  		/* 'I' = Printer is connected and is in an idle state waiting for a job */
                                                    /*  'B' = Printer is connected and is in a busy state performing a command or a    
								                      print is in progress.  		*/
                                                    /*  'P' = Printer is connected and a print is in progress.  	*/
                                                    /*  'W' = Printer is connected and is waiting/paused because no ribbon is present, no stock is present or something that prevents printing.          */
                                                    /* 'X' = Power up cycle */
                                                    /* 'Y' = Any other event not acvered by the above statuses. */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlags;  		/* Error Flags above */
        public readonly char CutterStatus;          /* The Cutter status value. */
        public readonly byte CartridgeType;         /* always set to 1 for LX TIJ */
        public readonly byte PenStatus;              /* The Pen status read for the whole pen. 0 = no pen installed, 1 = pen is OK */
        public readonly ushort TotalColorPenChanges;    /* Color cartridge changes. eg 256 position = 256 pen changes. */
        public readonly byte CurrentPenGasGauge;    /* Returns 0-4 reprecenting how full the current pen is. */
        public readonly byte Nu_4;    /* not used. Returns 0 */
        public readonly uint TotalNumberPrints;    /* Total number of prints      */
                                                   /* Yellow, Magenta and Cyan spit numbers */
        public readonly uint LastPrintYellowSpits; /* Total yellow spits done in the last print mode prepared. */
        public readonly uint LastPrintMagentaSpits; /* Total magenta spits done in the last print mode prepared. */
        public readonly uint LastPrintCyanSpits; /* Total cyan spits done in the last print mode prepared. */
        public readonly byte AmbientTemperature;   /* Ambient temperature in Celsius + 50 */
        public readonly byte HeadTemperature;      /* Head temp in Celsius + 50 */
        public readonly byte HeadTSROffset; /* CSR Offset */
        public readonly byte HeadTSRValue;  /* TSR Value */
        public readonly byte PenCurrent;  /* Cartridge Current*/
        public readonly byte MediaStatus; /*	  Paper Present STATUS Flag */
                                          /* bit 0 1=PaperIn					*/
                                          /* bit 1 1=PaperAtTOF to print		*/
                                          /* bit 2 1=TOFCalibrated			*/
                                          /* bit 3 1=TOFBusy					*/
                                          /* bit 4 1=PastPORHandling			*/
                                          /* bit 5 set by LabelEdge found, reset when paper out	*/
        public readonly byte PaperOutSensorValue;  /* ADC value */
        public readonly byte TopOfFormSensorValue;    /* ADC value--typically this is high value. 8 bit value so Xbit  e.g Xbyte */
        public readonly byte TopOfFormSensorLow;    /* The calibration value returned */
        public readonly byte TopOfFormSensorHigh;    /* The calibration value returned */
        public readonly byte AutoAlignmentSensorValue;    /* Auto alignment ADC value */
        public readonly byte AutoAlignmentSensorCalibration; /* Auto alignment ADC low value + 0.06V * 255/5 = calibration value */
        public readonly byte JobStatus; /* 0x80 = Printing  , 0x40 = Last label dectected, 0x20 = ejecting*/
                                        /*  0x10 = Top of Form,  0 = Idle */
        public readonly byte AlignmentSensorCalibration;  		/* Align sensor calibration value */
        public readonly byte TestSpeedAverage;   /* for future use lx600=actual speed */
        public readonly byte TestPulseWidthModulationNominal; /* for future lx600=Max PWM */
        public readonly byte TestPulseWidthModulationChange;     /* for future lx600 = PwmRange for future use lx600=Diff PWM*/

        public readonly ushort CarrierPosition;   /* The Carriage postion. */
        public readonly byte CurrentMediaSensorSelect;    /*  sets media sensor TOF if value=1 or PO if value=0 */
        public readonly uint TotalNumberOfCuts;   /* The total amount of cuts */
        public readonly ushort NumberOfCutsSinceLastCleaning; /* The total amount of cuts Since last clean cycle */
        /* IDs here are read per request for the PC driver */
        public readonly byte MagentaTankTagNumber;  /* The factory device ID of the print cartridge.*/
        public readonly byte MagentaTankId;    /* The allowed factory device ID. */
        public readonly ushort MagentaTankChanges;  /* total magenta tank changes */
        public readonly uint MagentaAccumulatedSpits;    /* The total amount of accumulated spits(drops) */
        public readonly byte YellowTankTagNumber;  /* The factory device ID of the print cartridge.*/
        public readonly byte YellowTankId;    /* The allowed factory device ID. */
        public readonly ushort YellowTankChanges;  /* total yellow tank changes  */
        public readonly  uint YellowAccumulatedSpits;    /* The total amount of accumulated spits(drops) */
        public readonly  byte CyanTankTagNumber;  /* The factory device ID of the print cartridge.*/
        public readonly  byte CyanTankId;   /* The allowed factory device ID. */
        public readonly ushort CyanTankChanges;  /* total cyan tank changes  */
        public readonly uint CyanAccumulatedSpits;    /* The total amount of accumulated spits(drops) */
        public readonly byte MagentaTankChangesForPen; /* Magenta Tank Changes for the current pen. */
        public readonly byte YellowTankChangesForPen; /* Yellow Tank Changes for the current pen. */
        public readonly byte CyanTankChangesForPen; /* Cyan Tank Changes for the current pen. */
        public readonly byte MagentaTankGasGauge;    /* Returns 0-4 reprecenting how full the current pen is. */
        public readonly byte YellowTankGasGauge;    /* Returns 0-4 reprecenting how full the current pen is. */
        public readonly byte CyanTankGasGauge;    /* Returns 0-4 reprecenting how full the current pen is. */
        public readonly ushort LastPrintTime;  /* minutes and seconds of last print */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public readonly byte[] Filler_2;
        public readonly byte STM32Spare;   /* < Set to 20 for LX3000 > */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] STM32FirmwareDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] STM32FirmwareVersion;
        public readonly byte MacOctet4;    /* Eth mac addess unused*/
        public readonly byte MacOctet5;    /* Eth mac addess unused*/
        public readonly byte MacOctet6;    /* Eth mac addess unused*/
        public readonly byte MagentaGeneralErrorCount; 	/* The magenta mtd print data error count, 0 -> 255 */
        public readonly byte MagentaValidationErrorCount; 	/* The magenta mtd print validation error count, 0 -> 255 */
        public readonly byte MagentaWriteVerifyErrorCount; 	/* The magenta mtd print write and verify error count, 0 -> 255 */
        public readonly byte YellowGeneralErrorCount; 	/* The yellow mtd print data error count, 0 -> 255 */
        public readonly byte YellowValidationErrorCount; 	/* The yellow mtd print validation error count, 0 -> 255 */
        public readonly byte YellowWriteVerifyErrorCount; 	/* The yellow mtd print write and verify error count, 0 -> 255 */
        public readonly byte CyanGeneralErrorCount; 	/* The cyan mtd print data error count, 0 -> 255 */
        public readonly byte CyanValidationErrorCount; 	/* The cyan mtd print validation error count, 0 -> 255 */
        public readonly byte CyanWriteVerifyErrorCount; 	/* The cyan mtd print write and verify error count, 0 -> 255 */
        public readonly byte SpitsPerGasGaugeBit; 		/* The number of spits per gas gauge bit*/
        public readonly byte GasGaugeBitsPerFullTank; 	/* The number of gas gauge bits per full tank, always 4*/
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public readonly byte[] Filler_3;
        public readonly byte Checksum;     /* < Checksum for the entire record is summation by 8 bits of data between and including */
                                           /* Start Character (#5) and chars before check sum.  */
        public readonly byte EndCharacter;      /* < ASCII 0x5D "]" */
    }

    [Flags]
    public enum SystemMode : byte
    {
        DisableNewTopOfFormMode = 0x10,     /* Disables the new top of form mode. Only regular mode enabled*/

        DisableUnwinder = 0x20,         /* Disables unwinder */
        StopPrintOnInkLow = 0x40,       /* Stop job on ink low */
        ReportAlignmentNeededFlag = 0x80         /* Report align needed flag true/false */
    }

    //
    // ERROR STATUS FLAGS - The following list is current as of 1.16
    //
    [Flags]
    public enum ErrorFlags_LX3000
    {
        None = 0,

        PaperOut = (0x1 << 0),
        TankLow = (0x1 << 1),  // Ink Low
        TofEdgeSensingError = (0x1 << 2),
        TankEmpty = (0x1 << 3),  // Ink Empty
        CarrierStall = (0x1 << 4),
        CutterError = (0x1 << 5),
        PenTypeError = (0x1 << 6),
        FeedStall = (0x1 << 7),
        CarrierServoError = (0x1 << 8),
        EndOfRoll = (0x1 << 9), // Reported upon failure to find paper during job
        PenDataError = (0x1 << 10),
        PrintImageOutOfBounds = (0x1 << 11),
        AmbientTempOutOfRange = (0x1 << 12),
        PenShort = (0x1 << 13),
        ModelNumberError = (0x1 << 14),
        TankPenMismatch = (0x1 << 15),
        TankMemoryError = (0x1 << 16),
        WiperError = (0x1 << 22),
        STMicroSystemError = (0x1 << 23)
    }
}
