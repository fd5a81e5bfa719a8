using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using Torlafen.Common;

namespace Torlafen.Print
{
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    internal struct LX910PrintHeader
    {
        #region Vars

        // *   CTRL+[   ESC
        // *   ==========
        // *   *   ==========
        // *   CTRL+R   DC2
        // *   ==========
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        static byte[] StartSeq = new byte[] { 0x1B, 0x2A, 0x12 };
        // Static info - size of message from print mode on.
        static byte NumMesgBytes = 12;

        PrintType _printType;
        ushort _lengthOfLabel;
        ushort _widthOfLabel;

        static byte[] Padding = new byte[5];

        byte _checkSum;

        #endregion

        #region Constructors

        public LX910PrintHeader(TopOfFormSensorMode tofSensorSelect)
        {
            _printType = LX910PrintHeader.PrintType.NoChange;
            _lengthOfLabel =
            _widthOfLabel = 65535;  // special don't change value
            // CheckSum calculated in call below
            _checkSum = 0;
            GenerateCheckSum();

        }

        public LX910PrintHeader(StockPresentMode presentMode)
        {
            _printType = LX910PrintHeader.PrintType.NoChange;
            _lengthOfLabel =
            _widthOfLabel = 65535;      // special don't change value
            // CheckSum calculated in call below
            _checkSum = 0;
            GenerateCheckSum();
        }

        #endregion

        private void GenerateCheckSum()
        {
            // Calulate the checksum on the current object		
            byte[] printHeader = this.ToArray();
            byte checkSum = 0;

            for (int i = 0; i < printHeader.Length; i++)
                checkSum += printHeader[i];

            _checkSum = checkSum;
        }

        public byte[] ToArray()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);

            writer.Write(StartSeq);                                 // 3 bytes
            writer.Write(NumMesgBytes);                             // 1 byte
            writer.Write((byte)_printType);                         // 1 byte

            writer.Write(Endian.SwapUInt16(_lengthOfLabel));        // 2 bytes
            writer.Write(Endian.SwapUInt16(_widthOfLabel));         // 2 bytes

            writer.Write(Padding);                                 // 5 bytes

            writer.Write(_checkSum);

            return stream.ToArray();
        }

        public enum PrintType : byte
        {
            NormalPrint = 0x01,
            AlignmentPrint = 0x08,

            // This is all that's supported in this version of the code
            NoChange = 0xFF
        }

        public enum MediaType : byte
        {
            RollStock = 0x00,
            Other = 0x01,
        }
    }
}
