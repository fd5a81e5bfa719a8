using System;

namespace Torlafen.Print.Connection
{
    /// <summary>
    ///     For basic functions, these are written out in the connection as an optimization.
    ///     However, because for the A6 printer there are multiple outputs, one of which varies based on
    ///     the illustrated printer, this is a way to get a command back out without writing it out ahead of time.
    ///     Also creates a backup if our assembly cannot load older models dynamically. (Production mode)
    /// </summary>
    public static class Hc11Command
    {
        public static PrinterCommand FourBytes(Byte index, Byte byte1, Byte byte2, Byte byte3, Byte byte4)
        {
            var data = new Byte[] {0x1B, 0x04, index, byte1, byte2, byte3, byte4, 0x00};
            return new PrinterCommand(data, true);
        }

        public static PrinterCommand NoValue(Byte index)
        {
            return FourBytes(index, 0x00, 0x00, 0x00, 0x00);
        }

        public static PrinterCommand OneByte(Byte index, Byte byte1)
        {
            return FourBytes(index, byte1, 0x00, 0x00, 0x00);
        }
    }
}
