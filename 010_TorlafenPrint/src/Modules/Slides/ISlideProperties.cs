/*
 * Slide settings. Media type, preload mode and slides left are writable printer properties, and
 * the cartridge, output and status values are read-only. Loading and preloading are async calls
 * that each return a bool.
 */
using Torlafen.Print.Connection;
using System.Threading.Tasks;

namespace Torlafen.Print.Modules.Slides
{
    public interface ISlideProperties
    {
        bool CartridgeHasBeenRemoved { get; }
        IPrinterProperty<byte> MediaType { get; }
        IPrinterProperty<bool> PreloadMode { get; }
        PrintStatus_Slide PrintingStatus { get; }
        int SlideCarrierOverage { get; }
        string SlideCartridgeSerial { get; }
        bool SlideOutputFull { get; }
        /// <summary>
        /// SlidesLeft is the writable property, while SlidesRemaining below is a plain read-only
        /// ushort.
        /// </summary>
        IPrinterProperty<ushort> SlidesLeft { get; }
        ushort SlidesRemaining { get; }

        Task<bool> LoadAndEjectSlideAsync();
        Task<bool> PreloadSlide();
    }
}
