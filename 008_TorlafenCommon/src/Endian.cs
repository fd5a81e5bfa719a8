namespace Torlafen.Common
{
    /// <summary>
    /// Reverses the byte order of unsigned values.
    /// </summary>
    public static class Endian
    {
        public static ushort SwapUInt16(ushort value) => (ushort)((value >> 8) | (value << 8));

        public static uint SwapUInt32(uint value) =>
            (value >> 24) | ((value >> 8) & 0x0000FF00) | ((value << 8) & 0x00FF0000) | (value << 24);
    }
}
