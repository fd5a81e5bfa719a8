/*
 * Turns an offset and a one- or two-byte value into a command through the supplied system-page
 * delegate, passing the byte count along with the bytes.
 */
using System;

namespace Torlafen.Print.Printers
{
    public class SystemPageBuilder<TCommand>
    {
        internal SystemPageBuilder(MakeSystemPage<TCommand> makeSystemPage)
        {
            SystemPageMaker = makeSystemPage;
        }

        MakeSystemPage<TCommand> SystemPageMaker { get; }

        /// <summary>
        /// Single-byte overloads pass 0 as the unused second byte. A signed byte is reinterpreted,
        /// so -1 is passed as 0xFF.
        /// </summary>
        public TCommand Build(byte offset, sbyte signedByte)
            => SystemPageMaker(offset, 1, (byte)signedByte, 0);
        /// <summary>
        /// Two-byte values go high byte first: 0x1234 is passed as 0x12, then 0x34.
        /// </summary>
        public TCommand Build(byte offset, Int16 twoBytes)
            => SystemPageMaker(offset, 2, (byte)(twoBytes >> 8), (byte)(twoBytes >> 0));
        public TCommand Build(byte offset, UInt16 twoBytes)
            => SystemPageMaker(offset, 2, (byte)(twoBytes >> 8), (byte)(twoBytes >> 0));
        public TCommand Build(byte offset, byte singleByte)
            => SystemPageMaker(offset, 1, singleByte, 0);
    }
}
