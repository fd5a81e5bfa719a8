/*
 * Serializes a print-job header into a fixed 32-byte frame: a three-byte start sequence, a count
 * byte, then the job settings, reserved space and padding. Properties a caller does not set keep
 * the defaults shown, mostly NoChange or all-ones values. The constructor passes true to the base
 * class, and the frame itself is supplied through the protected CommandBytes override.
 */
namespace Torlafen.Print.Printers.LX500Definitions
{
    using Connection;
    using System.IO;
    using System.Runtime.InteropServices;

    using BitConverter = Common.Endian;

    /// <summary>
    /// This class builds the header that starts a print job on the printer
    /// </summary>
    internal class PrintHeaderCommand : PrinterCommand
    {
        // reserved for future use/padding
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        private readonly byte[] ReservedArea = new byte[8];

        // reserved for future use/page alignment
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        private readonly byte[] Padding = new byte[5];

        /// <summary>
        /// SizeConst only affects interop marshaling; BinaryWriter writes each array at its actual
        /// length, so resizing any of these arrays changes the frame, and NumberOfMessageBytes must
        /// be updated to match.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        private readonly byte[] StartSequence = new byte[] { 0x1B, 0x2A, 0x12 };

        public HorizontalScanEnable HorizontalScanEnable { get; set; } = HorizontalScanEnable.NoChange;

        public ushort LengthOfLabel { get; set; } = 0xFFFF;

        public MediaType MediaType { get; set; } = MediaType.RollStock;

        public uint NumberOfSpitsForWarningLevel { get; set; } = uint.MaxValue;

        public byte PresentCutDelay { get; set; } = 0xFF;

        public StockPresentMode PresentMode { get; set; } = StockPresentMode.NoChange;

        public PrintType PrintType { get; set; } = PrintType.NoChange;

        public TopOfFormSensorMode TofSensorSelect { get; set; } = TopOfFormSensorMode.NoChange;

        public ushort WidthOfLabel { get; set; } = 0xFFFF;

        /// <summary>
        /// message header constructor
        /// </summary>
        public PrintHeaderCommand()
            : base(true)
        {
        }

        protected override byte[] CommandBytes
        {
            get
            {
                using (var stream = new MemoryStream())
                {
                    using (var writer = new BinaryWriter(stream))
                    {
                        writer.Write(StartSequence);
                        writer.Write(NumberOfMessageBytes);
                        // Each enum is cast to byte, so only the low byte of its value is written.
                        writer.Write((byte)PrintType);
                        writer.Write((byte)PresentMode);
                        writer.Write((byte)MediaType);
                        writer.Write((byte)TofSensorSelect);
                        // BinaryWriter writes multibyte values little-endian, so these values pass
                        // through the Endian swap helpers before being written.
                        writer.Write(BitConverter.SwapUInt16(LengthOfLabel));
                        writer.Write(BitConverter.SwapUInt16(WidthOfLabel));
                        writer.Write(ReservedArea);
                        writer.Write(BitConverter.SwapUInt32(NumberOfSpitsForWarningLevel));
                        writer.Write(PresentCutDelay);
                        writer.Write((byte)HorizontalScanEnable);
                        writer.Write(Padding);
                        writer.Write((byte)0);
                        return stream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Counts the bytes written after the start sequence and this count byte: 4 enum bytes + 2
        /// + 2 + 8 reserved + 4 + 1 + 1 + 5 padding + 1 trailing zero = 28.
        /// </summary>
        private byte NumberOfMessageBytes => 28;
    }
}
