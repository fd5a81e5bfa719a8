/*
 * Describes a fixed binary block for marshalling. Sequential layout with Pack = 1 places the
 * fields in declaration order with no padding. The scalars and the fixed-size arrays add up to
 * exactly 256 bytes.
 */
using System.Runtime.InteropServices;

namespace Torlafen.Print.Modules
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SmartCardMemoryBytes
    {
        /// <summary>
        /// When read with Marshal.PtrToStructure, each ByValArray field is filled with exactly
        /// SizeConst bytes, 3 here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public byte[] ValidationCode;
        /// <summary>
        /// With Pack = 1, the ulong starts at offset 3, right after the three-byte array, and is
        /// read in the machine's byte order.
        /// </summary>
        public ulong SerialNum;
        public byte Month;
        public byte Day;
        public byte Year;
        public byte UnitsPerBit;
        public byte StartingBitsAvailable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public byte[] GasGaugeArea;
        public byte GasGaugeBitsCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public byte[] FirstUsedDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public byte[] LastUsedDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)] public byte[] PrinterDataArea;
        public byte ProgramChecksum;
        /// <summary>
        /// PackingLocation sits at offset 64 and PackingMachineNumber at 68, because the fields
        /// before them add up to 3+8+5+16+1+3+3+24+1 = 64 bytes.
        /// </summary>
        public int PackingLocation;
        public int PackingMachineNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 34)] public byte[] Comments;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 34)] public byte[] Manufacturer;
        /// <summary>
        /// FutureUse fills offsets 140 to 255, bringing the block to 256 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 116)] public byte[] FutureUse;
    }
}
