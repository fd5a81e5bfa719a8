namespace Torlafen.Print
{
    /// <summary>
    /// Indicates which LED bank is being used for the cartridge.
    /// </summary>
    public enum LaserBank : byte
    {
        /// <summary>
        /// Indicates the lasers connected to "A" bank on the Catalyst cartridge.
        /// </summary>
        A = 0,

        /// <summary>
        /// Indicates the lasers connected to "B" bank on the Catalyst cartridge.
        /// </summary>
        B = 1,

        /// <summary>
        /// Indicates the bank of lasers is not used on the Catalyst cartridge system.
        /// This has no meaning on any other printer.
        /// </summary>
        NotUsed = 2
    }
}
