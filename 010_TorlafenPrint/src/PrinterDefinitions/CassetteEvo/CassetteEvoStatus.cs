using Torlafen.Print.PrinterDefinitions.Autoloader;
using Torlafen.Print.Utilities;
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.CassetteEvo
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, new[] { nameof(NumberOfPanelsLeftOnRibbon), nameof(HeadResistance) }, new[] { typeof(ushort), typeof(short), typeof(int), typeof(uint) })]
    public struct CassetteEvoStatus
    {
        /// <summary>
        /// Usually the start of text character (STX)
        /// </summary>
        public readonly byte StartCharacter;

        /// <summary>
        /// Usually the space character (' ')
        /// </summary>
        public readonly byte CommandCharacter;

        /// <summary>
        /// Count of bytes in the message including this one and the checksum but excluding Document number
        /// </summary>
        public readonly byte NumberOfBytesInMessageIncludingThisOneAndChecksum;

        /// <summary>
        /// Make sure we are getting a status record, value should always be 'S'
        /// </summary>
        public readonly byte MessageType;

        /// <summary>
        /// lower case 'p' for Pages reset
        /// </summary>
        public readonly char ProductIdentifier;

        /// <summary>
        /// Always set to 2
        /// </summary>
        public readonly byte RecordNumber;

        /// <summary>
        /// Model #
        /// </summary>
        public readonly byte ModelNumber;

        /// <summary>
        /// Current firmware version in binary format, READ ONLY/////////////////////
        /// </summary>
        public readonly byte PgaVersionNumberInBinary;

        /// <summary>
        /// The ASCII 30 counts of the PGA version and Date as a ASCII strings
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] CharactersOfVersionNumberAndDate;

        /// <summary>
        /// The firmware upgrade 16Bit checksum .
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] ChecksumOfFirmware;

        /// <summary>
        /// Bit Field of System Errors, Usually represented by <see cref="ErrorFlags_CassetteEvo"/>
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] SystemErrorValue;

        public readonly byte HeadLifterStatus;

        /// <summary>
        /// Identifies the kind of media your printer has fed through with.
        /// </summary>
        public readonly byte MediaSensor;

        /// <summary>
        /// Chip code for lockout control in MCU
        /// </summary>
        public readonly byte OemNumberForMediaLockoutControl;

        /// <summary>
        /// Printer status flags
        /// </summary>
        public readonly byte PrintStatus;

        /// <summary>
        /// 0 = Closed/Idle, 1 or any other number = Open/printing/cleaning/manual print
        /// </summary>
        public readonly char CoverFlag;

        /// <summary>
        /// Bit field
        /// </summary>
        public readonly byte SetupErrorFlag;

        /// <summary>
        /// For example "91A" <br />
        /// Three ASCII numbers of the unique code representing the Serial Number, is a string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly char[] UsbSerialNumber;

        /// <summary>
        /// Total number of cassettes printed. 
        /// </summary>
        public readonly uint TotalNumberOfCassettesPrinted;

        public readonly byte RibbonColorSensorValue;

        public readonly sbyte TofOffset;

        public readonly sbyte HorizontalOffset;

        public readonly byte PrintHeadThermisterValue;

        public readonly byte PrintHeadThermisterLowValue;
        public readonly byte PrintHeadThermisterHighValue;

        public readonly byte PrintHeadVoltageValue;

        public readonly byte PrintHeadVoltageValueLow;
        public readonly byte PrintHeadVoltageValueHigh;

        public readonly byte RibbonYellowLedCalibration;
        public readonly byte RibbonBlueLedCalibration;

        public readonly char PrinterSystemState;

        public readonly byte MediaTypeMonoAdjustment;

        public readonly byte MediaTypeColorAdjustment;

        public readonly byte PrinterControlMode;

        public readonly byte MediaType;

        public readonly byte RibbonType;

        public readonly byte PrintSpeed;

        /// <summary>
        /// The printer's backup report counter
        /// Only last character stored in mem from parsing 4bit signed number
        /// </summary>
        public readonly ulong RibbonSerialNumber;

        public readonly ushort NumberOfPanelsLeftOnRibbon;

        public readonly ushort HeadResistance;

        public readonly byte DriverHeatLevelForBlack;

        public readonly byte DriverHeatLevelForColor;

        public readonly byte SupplyPwmValue;

        public readonly byte TakeupPwmValue;

        public readonly byte SupplyAdjust;

        public readonly byte TakeupAdjust;

        public readonly byte YelRibbonValue;

        public readonly byte YelRibbonPwm;

        public readonly byte BlueRibbonValue;

        public readonly byte BlueRibbonPwm;

        public readonly sbyte Type1MonoBurnAdjust;

        public readonly sbyte Type1ColorBurnAdjust;

        public readonly sbyte Type2MonoBurnAdjust;

        public readonly sbyte Type2ColorBurnAdjust;

        public readonly byte TestControlByte;

        public readonly char DoorStatus;

        public readonly byte CassetteSensorLowValue;

        public readonly byte CassetteSensorHighValue;

        public readonly uint NumberOfMonoRibbonsUsed;

        public readonly uint NumberOfColorRibbonsUsed;

        public readonly byte CassetteLoadControlMode;

        public readonly byte CassetteLoadAutoTimer;

        public readonly ForwardedAutoloaderStatus AutoloaderStatus;

        public readonly byte CassetteInSensorLowLedTestValue;

        /// <summary>
        /// 0x23		GPIO(9){NU, MMDDYY} in GG/1, {NN, MM_BCD, DD_BCD, YY_BCD}
        /// Stm32 Firmware Date in Bcd MM DD YY
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] Stm32FirmwareDateInBcdMmDdYy;

        /// <summary>
        /// 0x24	GPIO(9){HH_M_Bcd, LL_BCD, NU}
        /// Stm32 Firmware Version in Bcd Hh ll
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] Stm32FirmwareVersionInBcdHhll;

        /// <summary>
        /// 0x25	GPIO(9){MAC_7, MAC_8, MAC_9}
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public readonly byte[] MacAddress;

        /// <summary>
        /// This bit field has varying constants depending on the version of the LX900e printer you are using.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public readonly byte[] FillerForFutureAdditions;

        /// <summary>
        /// Checksum
        /// </summary>
        public readonly byte ChecksumOfTheCommand;
    }
}
