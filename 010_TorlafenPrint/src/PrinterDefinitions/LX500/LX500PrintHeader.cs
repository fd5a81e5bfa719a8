/*
 * Builds the LX500 print header as one byte sequence. Each settable property is appended in a
 * fixed order behind a start sequence, and a checksum is added at the end.
 * LX500ByteCommand.PrintHeaderCommand wraps the result as a command.
 */
using System;
using Torlafen.Common;

namespace Torlafen.Print.PrinterDefinitions.LX500
{
    public class LX500PrintHeader
    {

        // Page 109+ of 2001-008-015 DPS 4800 & DPSa4, DPU 474-bxx
        public byte NumberOfMessageBytes => 28;
        /// <summary>
        /// Unset byte, ushort and uint fields default to MaxValue, so they are sent as all-0xFF
        /// bytes, whichever order the Endian swap gives.
        /// </summary>
        public byte PrintType { get; set; } = byte.MaxValue;
        public byte PresentMode { get; set; } = byte.MaxValue;
        public MediaType MediaType { get; set; } = MediaType.RollStock;
        public byte TofSensorSelect { get; set; } = byte.MaxValue;
        public ushort LengthOfLabel { get; set; } = ushort.MaxValue;
        public ushort WidthOfLabel { get; set; } = ushort.MaxValue;
        /// <summary>
        /// Eight zero bytes go between the label width and the spit count. This is a public field,
        /// so replacing it changes the header length.
        /// </summary>
        public ByteSequence ReservedArea = new ByteSequence(Array.Empty<byte>()).PadTo(8, 0);
        public uint NumberOfSpitsForWarningLevel { get; set; } = uint.MaxValue;
        public byte PresentCutDelay { get; set; } = byte.MaxValue;
        public byte HorizontalScanEnable { get; set; } = byte.MaxValue;
        public ByteSequence Padding = new ByteSequence(Array.Empty<byte>()).PadTo(5, 0);
        /// <summary>
        /// Start bytes 27 (Esc), 42, 18, followed by NumberOfMessageBytes, which is fixed at 28.
        /// </summary>
        public ByteSequence StartSequence = new ByteSequence(new[] { (byte)27, (byte)42, (byte)18 });

        /// <summary>
        /// Multi-byte values pass through Endian swaps before being appended. ConcatChecksum comes
        /// last, after every field.
        /// </summary>
        public ByteSequence GetCommandSequence() => StartSequence
            .Append(NumberOfMessageBytes)
            .Append(PrintType)
            .Append(PresentMode)
            .Append((byte)MediaType)
            .Append(TofSensorSelect)
            .AppendMulti(Endian.SwapUInt16(LengthOfLabel))
            .AppendMulti(Endian.SwapUInt16(WidthOfLabel))
            .AppendSequence(ReservedArea)
            .AppendMulti(Endian.SwapUInt32(NumberOfSpitsForWarningLevel))
            .Append(PresentCutDelay)
            .Append(HorizontalScanEnable)
            .AppendSequence(Padding)
            .ConcatChecksum();
    }
}
