/*
 * Builds a fixed-layout print header that ToArray serialises into 15 bytes: three start bytes, a
 * count byte, the print type, label length, label width, five zero padding bytes and a checksum.
 * Both constructors set the print type to NoChange and both dimensions to 65535, then compute the
 * checksum, so a header is complete once constructed.
 */
using Torlafen.Print.Connection;
using System.IO;
using System.Runtime.InteropServices;

namespace Torlafen.Print.Printers.LX910Definitions
{
    /// <summary>
    /// This command structure is intended to be sent directly from the application.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct PrintHeaderLX910
    {
        public enum MediaType : byte
        {
            RollStock = (byte)0x00,
            Other = (byte)0x01
        }

        /// <summary>
        /// Used by firmware to alter or select specific print settings
        /// </summary>
        public enum PrintType : byte
        {
            NormalPrint = 0x1,
            AlignmentPrint = 0x8,
            NoChange = 0xFF
        }

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        static byte[] StartSeq = new byte[] { 0x1B, 0x2A, 0x12 };
        static byte NumMesgBytes = 12;
        PrintType _printType;
        ushort _lengthOfLabel; //65535 = infinite length
        ushort _widthOfLabel;  //65535 = infinite width
        static byte[] Padding = new byte[5]; //always 0x00
        byte _checkSum;

        public PrintHeaderLX910(TopOfFormSensorMode tofSensorSelect)
        {
            _printType = PrintType.NoChange;
            _lengthOfLabel = 65535;
            _widthOfLabel = 65535;
            _checkSum = 0x00;
            // The checksum has to be computed last and while _checkSum is still 0, because ToArray
            // includes the checksum byte among the bytes it sums.
            GenerateCheckSum();
        }

        public PrintHeaderLX910(StockPresentMode presentMode)
        {
            _printType = PrintType.NoChange;
            _lengthOfLabel = 65535;
            _widthOfLabel = 65535;
            _checkSum = 0x00;
            GenerateCheckSum();
        }
        void GenerateCheckSum()
        {
            var bytes = ToArray();
            byte sum = 0;
            foreach (var b in bytes)
            {
                // Byte addition wraps modulo 256 in the default unchecked context; the start bytes
                // and count alone add up to 27 + 42 + 18 + 12 = 99 (0x63).
                sum += b;
            }
            _checkSum = sum;
        }

        public byte[] ToArray()
        {
            var returnStream = new MemoryStream();
            var binaryWriter = new BinaryWriter(returnStream);

            binaryWriter.Write(StartSeq);
            binaryWriter.Write(NumMesgBytes);
            binaryWriter.Write((byte)_printType);
            // Each dimension passes through Common.Endian.SwapUInt16 before BinaryWriter writes
            // it, and BinaryWriter writes a ushort as two little-endian bytes.
            binaryWriter.Write(Common.Endian.SwapUInt16(_lengthOfLabel));
            binaryWriter.Write(Common.Endian.SwapUInt16(_widthOfLabel));
            binaryWriter.Write(Padding);
            binaryWriter.Write(_checkSum);

            return returnStream.ToArray();
        }
    }
}
