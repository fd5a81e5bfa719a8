namespace Torlafen.Print.PrinterDefinitions.LX910
{
    using System;
    using System.Runtime.InteropServices;

    using Utilities;

    [StructLayout(layoutKind: LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, new[] { typeof(ushort), typeof(short), typeof(int), typeof(uint) })]
    public struct LX910Status
    {
        public readonly byte StartChar; // For LX910, the leading mask bytes have been removed
        public readonly byte NumMesgBytes;
        public readonly char RecordType;
        public readonly byte RecordNum;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] VersionDate;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] ChecksumFW; // 0x00000000 for STMicro -- Unused

        public readonly byte PGAVersion; //Manual page 65

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] USBSerialNum;
        public readonly byte ModelNumber;
        public readonly byte OEMID;

        //[Bits "x" means "exclusive or"]
        public readonly SystemModeFlagsLX910 SystemMode;
        public readonly byte                 CartridgeType;

        public readonly char                SystemStatus;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] ErrorFlag;

        public readonly TopOfFormSensorModes TOFSensorMode;
        public readonly StockPresentModes   PresentMode;
        public readonly byte                PresentDelay; // multiply by 10 for ms time of delay before present
        public readonly sbyte               TOFOffset; // TOF to print offset   [second byte of mode 2 command]
        public readonly sbyte               HorzOffset; // horizontal offset    [third byte of mode 2 command]
        public readonly sbyte               PresentOffset; // Present Offset (if inline cutter) [fourth byte of mode 2 command]
        public readonly sbyte               CutterOffset; // cutter offset        [fifth byte of mode 2 command]
        public ushort                FactoryTOFOffset;
        public ushort                FactoryHorzOffset;
        public ushort                FactoryPresentOffset;
        public ushort                FactoryCutterOffset;

        public readonly byte TOFSensorCal;
        public readonly byte PaperOutCal;
        public readonly MediaStatusLX910 MediaStatus;
        public readonly byte ClampStatus; // Status of paper clamp position
        public          ushort CartridgeChanges;

        //Helps determine what color (mono) cartridge is installed
        //Even = black, odd = cyan
        public ushort MonoCartridgeChanges;
        public uint   TotalPrints;
        public uint   YellowSpits;
        public uint   MagentaSpits;
        public uint   CyanMonoSpits;

        public readonly byte FeedSpeed; // LX910 > Valid for fw rev > 2.01 (1x PGA workaround)
        public readonly byte PrintSpeed; // LX910 > Valid for fw rev > 2.01 (1x PGA workaround)
        public readonly byte ReverseFeedSpeed; // LX910 > Valid for fw rev > 2.01 (1x PGA workaround)
        public readonly CarrierStatus CartridgeStatus;
        public ushort CartridgeChangePos;
        public readonly byte LogIDCart1;
        public readonly byte AlignNeededCart; //Options: No, Yes, Unknown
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
        public ushort ScannedHorizontalOffset; //Label Based Horizontal Offset

        //Environment & Ink
        public readonly byte AmbientTemp; //Ambient temperature in Celsius
        public readonly byte HeadTemp; //Print Head temp in celcius
        public readonly byte HeadTSROffset; //software 2D array of TSR and offset combing to deliver voltages.
        public readonly byte HeadTSRValue; //Resistance on carrier
        public readonly byte CartridgeCurrent;

        //Sensors
        public readonly byte TOFSensorValue; //gap sensor value
        public readonly byte PaperOutValue; //paper out sensor value
        public readonly byte AASensorValue;
        public readonly byte AASensorCal; //uncalibrated value at alignment ready position
        public ushort CapTimer;
        public readonly byte PenIdleTime;
        public readonly byte PresentCount; //Options: 0 = Unsupported feature
        public readonly byte JobStatus;
        public readonly byte EndOfRollCheckLength; //*100 to find length, Range = 0 to 25400, STMICRO ONLY
        public readonly byte CutterMargin; //Value between 35 and 48
        public readonly byte MaxTOFSearchDistance; //search distance for gap in inches/10, 3-10 inches [30-100], STMICRO ONLY
        public readonly byte NumLabelsPerWipe;
        public readonly byte SensorLowTOF; //Upper fourth byte of the 16 bit number that represents the robustness of tof sensor
        public readonly byte SensorHighTOF; //Lower fourth byte of the 16 bit number that represents the robustness of tof sensor
        public readonly byte FanOnTime; //Time that the dryer is on after a print (LS only)
        public readonly byte MinLoopCal; //Minimum readable loop on printing device
        public readonly byte MidLoopCal; //Middle readable loop on printing device
        public readonly byte MaxLoopCal; //Max readable loop on printing device
        public readonly sbyte FeedSystemVertical; //The offset defined in factory calibrations that the vertical placement is adjusted by for tof media
        public ushort STMicroFW;
        public readonly byte PaperOutDistance; //Range[25-127]
        public readonly byte EdgeScanLabels; //Range[0-9]
        public readonly sbyte VerticalCorrection; //Addition to the factory calculated values in application (added to reported values in firmware)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public readonly byte[] FillerA; //10 Bytes
        public readonly byte TestCycleAVGSpeed; //Record on factory test, does not affect taking - base microcode value 24f0(equates to 225mm/s), not tested yet
        public readonly byte TestCyclePWMNominal; //Record on factory test, does not affect taking - osc, range(0, 92), not tested yet
        public readonly byte TestCyclePWMVariation; //Record on factory test, does not affect taking - osc, range(0, 17), not tested yet
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public readonly byte[] FillerB; //14 bytes
        public readonly byte STM32Spare; //Stm32 integer version BCD
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDate; //the WyzeBuildVer is stored in 3 BCD bytes instead of in ASCII 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] STM32FirmwareVersion; //Major and Minor version in decimal place digits instead of ASCII
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public readonly byte[] FillerC; //6 bytes
        public readonly byte MacOctet4;
        public readonly byte MacOctet5;
        public readonly byte MacOctet6;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] FillerD; //3 bytes
        public readonly byte Checksum;
        public readonly byte EndChar;
    }
}
