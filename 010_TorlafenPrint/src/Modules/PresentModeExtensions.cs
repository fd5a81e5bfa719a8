/*
 * Converts between the full StockPresentModes flags and the narrower PresentMode through CopyEnum,
 * with the cutter flag carried as a separate bool.
 */
using Torlafen.Common.Utilities;

namespace Torlafen.Print.Modules
{
    public static class PresentModeExtensions
    {
        /// <summary>
        /// Masks to the seven present-related flags before copying, so EnableCutter and every other
        /// bit are dropped.
        /// </summary>
        public static PresentMode ToPresentModeOnly(this StockPresentModes stockMode)
        {
            return (stockMode & (
                StockPresentModes.PresentAfterNoActivity |
                StockPresentModes.PresentBetweenEveryLabel |
                StockPresentModes.CutAfterEveryPrintNoPresent |
                StockPresentModes.WaitForFeedButtonAfterPresent |
                StockPresentModes.PresentOnFeedButtonPressed |
                StockPresentModes.FeedLengthOfLabelAfterPresent |
                StockPresentModes.PresentOnCount)).CopyEnum<StockPresentModes, PresentMode>();
        }

        /// <summary>
        /// Sets EnableCutter only when cutterEnabled is true; otherwise the result holds only what
        /// the copy produced.
        /// </summary>
        public static StockPresentModes ToFullPresentMode(this PresentMode presentMode, bool cutterEnabled)
        {
            StockPresentModes mode = presentMode.CopyEnum<PresentMode, StockPresentModes>();

            if (cutterEnabled)
            {
                mode |= StockPresentModes.EnableCutter;
            }

            return mode;
        }
    }
}
