/*
 * Reads slide-printer fields from a status and builds slide commands. Slides left is read as a
 * ushort and set from a byte.
 */
namespace Torlafen.Print.Modules.Slides
{
    /// <summary>
    /// API contract
    /// </summary>
    public interface ISlideContract<TStatus, TCommand>
    {
        TCommand DoPreloadSlide(byte ribbonType, byte ribbonHeat);
        TCommand DoSlideLoadAndEjectCycle();
        byte GetMediaType(TStatus status);
        byte GetOutputFlag(TStatus status);
        bool GetPreloadModeEnabled(TStatus status);
        byte GetPrintingStatus(TStatus status);
        byte GetSlideCartridgeRemovedFlag(TStatus status);
        /// <summary>
        /// The cartridge serial comes as raw bytes, while ISlideProperties presents a string
        /// serial.
        /// </summary>
        byte[] GetSlideCartridgeSerialNumber(TStatus status);
        ushort GetSlidesLeft(TStatus status);
        TCommand SetMediaType(byte value);
        /// <summary>
        /// Preload mode is set with the current status passed along, while media type and slides
        /// left need only the value.
        /// </summary>
        TCommand SetPreloadMode(TStatus status, bool enabled);
        TCommand SetSlidesLeft(byte value);
    }
}
