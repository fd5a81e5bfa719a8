/*
 * Encodes a value from 0 to 65535 as two bytes, high byte first: 300 gives 0x01, 0x2C, and values
 * outside that range throw ArgumentOutOfRangeException.
 */
using System;

namespace Torlafen.Print.Connection.Commands
{
    internal static class ByteUtilities
    {
        public static byte[] GetTwoByteSequence(int value)
        {
            if (value < 0)
                throw new ArgumentOutOfRangeException("Value must be Non-negative.");
            if (value > ushort.MaxValue)
                throw new ArgumentOutOfRangeException($"Value must be less than {ushort.MaxValue} to fit in 2 bytes.");
            var bytes = new byte[2];
            bytes[0] = Convert.ToByte(value >> 8);
            bytes[1] = Convert.ToByte(value & 0xFF);
            return bytes;
        }
    }
}
