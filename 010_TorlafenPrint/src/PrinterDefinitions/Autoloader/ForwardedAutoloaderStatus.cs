using Torlafen.Print.Utilities;
using System.Runtime.InteropServices;

namespace Torlafen.Print.PrinterDefinitions.Autoloader
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Endian(Endianness.BigEndian, new string[] { }, new[] { typeof(ushort), typeof(short), typeof(int), typeof(uint) })]
    public struct ForwardedAutoloaderStatus
    {
        //  Current firmware version in ASCII sixteen digits, READ ONLY/////////////////////
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] RobotVersionNumberAndDate;

        //  The firmware upgrade 16Bit Checksum, READ ONLY/////////////////////
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public readonly char[] RobotChecksumOfFirmware;

        //  Current firmware version in binary format, READ ONLY/////////////////////
        public readonly byte RobotPgaVersion;

        //  ASCII Number Format of the Flipper represented by the last file upgrade, READ ONLY/////////////////////
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public readonly char[] RobotFlipperVersion;

        //  Current Firmware version as a string, READ ONLY/////////////////////
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public readonly char[] DisplayVersion;

        //  Arm Info from the firmware, READ ONLY/////////////////////
        public readonly byte RobotArmStatus;

        //  Set of error flags for the Robot, READ ONLY/////////////////////
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public readonly byte[] RobotErrors;

        //  Cover Open Close Info from the firmware, READ ONLY/////////////////////
        public readonly char RobotCoverStatus;

        //  Number of ribbons loaded into Bin #1, READ ONLY/////////////////////
        public readonly byte NumberOfCassettesInBin1;

        //  Number of the Swing position of the robot, READ ONLY/////////////////////
        public readonly byte BinIdStringPosition1;

        //  Number of ribbons loaded into Bin #2, READ ONLY/////////////////////
        public readonly byte NumberOfCassettesInBin2;

        //  Number of the Swing position of the robot, READ ONLY/////////////////////
        public readonly byte BinIdStringPosition2;

        //  Number of ribbons loaded into Bin #3, READ ONLY/////////////////////
        public readonly byte NumberOfCassettesInBin3;

        //  Number of the Swing position of the robot, READ ONLY/////////////////////
        public readonly byte BinIdStringPosition3;

        //  Number of ribbons loaded into Bin #4, READ ONLY/////////////////////
        public readonly byte NumberOfCassettesInBin4;

        //  Number of the Swing position of the robot, READ ONLY/////////////////////
        public readonly byte BinIdStringPosition4;

        //  32 bit Unsigned number of all the totals of the serial numbers of all the materials from the Motorola Chip sent from caddy, READ ONLY/////////////////////
        public readonly uint RobotTotalPicks;

        public readonly char AutoLoaderSystemState;

        public readonly sbyte SwingHomePositionOffset;
        public readonly sbyte PrinterSwingPositionOffset;
        public readonly sbyte Bin1SwingPositionOffset;
        public readonly sbyte Bin2SwingPositionOffset;
        public readonly sbyte Bin3SwingPositionOffset;
        public readonly sbyte Bin4SwingPositionOffset;

        public readonly sbyte FlipperPositionOffset;
        public readonly sbyte Flipper90Offset;
        public readonly byte CassetteSensorPwm;
        public readonly sbyte Flipper95Offset;

        //  Use this bit field to find out specific information from the Robot, READ ONLY/////////////////////
        public readonly byte RobotStatus;

        public readonly sbyte Bin1UpperCenter;
        public readonly sbyte Bin1Skew;
        public readonly sbyte Bin2UpperCenter;
        public readonly sbyte Bin2Skew;
        public readonly sbyte Bin3UpperCenter;
        public readonly sbyte Bin3Skew;
        public readonly sbyte Bin4UpperCenter;
        public readonly sbyte Bin4Skew;
    }
}
