namespace Torlafen.Print.Utilities
{
    /// <summary>
    /// Byte order of the multi-byte fields in a status struct as the device sends them.
    /// </summary>
    public enum Endianness
    {
        BigEndian,
        LittleEndian
    }
}
