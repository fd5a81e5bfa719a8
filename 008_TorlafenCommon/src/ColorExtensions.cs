/*
 * Converts colors between the WPF System.Windows.Media and GDI+ System.Drawing types by copying
 * the alpha, red, green and blue bytes, so a round trip returns the same values.
 */
namespace Torlafen.Common
{
    internal static class ColorExtensions
    {
        public static System.Windows.Media.Color ToSWMColor(this System.Drawing.Color color) => System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);

        public static System.Drawing.Color ToSDColor(this System.Windows.Media.Color color) => System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
    }
}
