namespace Torlafen.Installer
{
    /// <summary>
    /// The firmware parts of a printer that carry a version: the core chip (HC11), its PGA and the
    /// interface chip (STM32).
    /// </summary>
    public enum FirmwareUpdateTypes
    {
        HC11,
        PGA,
        STM32,
    }
}
