using Torlafen.Print.PrinterDefinitions;
using System;

namespace Torlafen.Print.Connection
{
    /// <summary>
    ///     This is a command factory that simplifies the creation of system page commands by
    ///     providing a way to store the commands values that never change to build bytes
    ///     without having to define them all ahead of time.
    /// </summary>
    internal class SystemPageCommandFactory
    {
        internal SystemPageCommandFactory(Byte byte1, Byte byte2)
        {
            Byte1 = byte1;
            Byte2 = byte2;
        }

        internal Byte Byte1 { get; }

        internal Byte Byte2 { get; }

        internal IPrinterCommand BuildByte(Byte offset, Byte value)
            => this.Build(offset, 1, value, 0x00);

        internal IPrinterCommand BuildByte<TFormat>(TFormat offset, Byte value) where TFormat : Enum
            => BuildByte(GetFormatByte(offset), value);

        internal IPrinterCommand BuildSByte(Byte offset, SByte value)
            => this.Build(offset, 1, (Byte) value, 0x00);

        internal IPrinterCommand BuildSByte<TFormat>(TFormat offset, SByte value) where TFormat : Enum
            => BuildSByte(GetFormatByte(offset), value);

        internal IPrinterCommand BuildShort(Byte offset, Int16 value)
            => this.Build(offset, 2, (Byte) (value >> 8), (Byte) value);

        internal IPrinterCommand BuildShort<TFormat>(TFormat offset, Int16 value) where TFormat : Enum
            => BuildShort(GetFormatByte(offset), value);

        internal IPrinterCommand BuildUShort(Byte offset, UInt16 value)
            => this.Build(offset, 2, (Byte) (value >> 8), (Byte) value);

        internal IPrinterCommand BuildUShort<TFormat>(TFormat offset, UInt16 value) where TFormat : Enum
            => BuildUShort(GetFormatByte(offset), value);

        private IPrinterCommand Build(Byte offset, Byte count, Byte value1, Byte value2)
            => new PrinterCommand(new[] {Byte1, Byte2, (Byte) 0x00, offset, count, value1, value2, (Byte) 0x00}, true);

        private Byte GetFormatByte<TFormat>(TFormat offset) where TFormat : Enum
            => Convert.ToByte(offset);
    }
}
