/*
 * Named font presets in points, from 8.25 to 17. Every property read constructs a new Font, so
 * each caller gets its own disposable instance and should dispose it rather than share it.
 */
using System.Drawing;

namespace Torlafen.Common
{
    public static class TorlafenFonts
    {
        public static Font SmallSerif => new Font("Sitka Text", 8.25f, FontStyle.Regular);
        public static Font SmallSans => new Font("Tahoma", 9f, FontStyle.Regular);

        public static Font StandardSans => new Font("Corbel", 10f, FontStyle.Regular);

        public static Font EmphasisSans => new Font("Segoe WP", 11f, FontStyle.Regular);

        public static Font SubHeadingSans => new Font("Tahoma", 12f, FontStyle.Regular);

        public static Font HeadingSans => new Font("Segoe WP", 15f, FontStyle.Regular);

        public static Font TitleSans => new Font("Segoe WP", 17f, FontStyle.Bold);

        public static Font System => new Font("Microsoft Sans", 8.25f, FontStyle.Regular);
    }
}
