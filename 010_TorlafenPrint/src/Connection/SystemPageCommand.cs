/*
 * Builds an eight-byte-or-longer system page command by writing a setting into a caller-supplied
 * byte template. Each constructor hands the bytes to PrinterCommand and then stamps offset, width
 * and value into positions 3 to 6 of CommandBytes. Bytes 0 to 2 and anything after position 6 are
 * left as the caller supplied them.
 */
using Torlafen.Print.PrinterDefinitions;
using System;

namespace Torlafen.Print.Connection
{
    /// <inheritdoc />
    /// <summary>
    ///     A custom command designed for the x8 printer family that simplifies the creation of System Page
    ///     command creation and bundles them into a single object.
    ///     Implements IPrinterCommand
    /// </summary>
    public class SystemPageCommand : PrinterCommand
    {
        /// <summary>
        /// Two-byte signed value, sent with its high byte first. For example -2 (0xFFFE) gives 0xFF
        /// then 0xFE.
        /// </summary>
        public SystemPageCommand(Byte[] commandBytes, Byte offset, Int16 value) : base(commandBytes, true)
        {
            SetSystemPageValue(CommandBytes, offset, value);
        }

        public SystemPageCommand(Byte[] commandBytes, Byte offset, UInt16 value) : base(commandBytes, true)
        {
            SetSystemPageValue(CommandBytes, offset, value);
        }

        /// <summary>
        /// The cast keeps the bit pattern, so -1 is sent as 0xFF, which matches the Byte overload.
        /// </summary>
        public SystemPageCommand(Byte[] commandBytes, Byte offset, SByte value) : base(commandBytes, true)
        {
            SetSystemPageValue(CommandBytes, offset, (Byte) value);
        }

        public SystemPageCommand(Byte[] commandBytes, Byte offset, Byte value) : base(commandBytes, true)
        {
            SetSystemPageValue(CommandBytes, offset, value);
        }

        /// <summary>
        /// Marks the value as one byte wide and zeroes position 6. The array must have at least
        /// seven elements or indexing throws.
        /// </summary>
        private Byte[] SetSystemPageValue(Byte[] cmd, Byte offset, Byte value)
        {
            cmd[3] = offset;
            cmd[4] = 1;
            cmd[5] = value;
            cmd[6] = 0;
            return cmd;
        }

        /// <summary>
        /// Big-endian split: 0x1234 puts 0x12 at position 5 and 0x34 at position 6, with width 2 at
        /// position 4.
        /// </summary>
        private Byte[] SetSystemPageValue(Byte[] cmd, Byte offset, UInt16 value)
        {
            cmd[3] = offset;
            cmd[4] = 2;
            cmd[5] = (Byte) (value >> 8);
            cmd[6] = (Byte) value;
            return cmd;
        }

        /// <summary>
        /// Same layout as the UInt16 overload. The right shift is arithmetic, but the cast keeps
        /// only the low eight bits, so both overloads produce the same bytes for the same bit
        /// pattern.
        /// </summary>
        private Byte[] SetSystemPageValue(Byte[] cmd, Byte offset, Int16 value)
        {
            cmd[3] = offset;
            cmd[4] = 2;
            cmd[5] = (Byte) (value >> 8);
            cmd[6] = (Byte) value;
            return cmd;
        }
    }
}
