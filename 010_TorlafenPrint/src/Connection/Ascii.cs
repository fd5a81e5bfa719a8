namespace Torlafen.Print.Connection
{
    /// <summary>
    /// ASCII control characters that frame a flash page data block.
    /// </summary>
    public enum Ascii : byte
    {
        StartOfHeading = 0x01,
        EndOfTransmission = 0x04
    }
}
