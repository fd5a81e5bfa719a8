/*
 * Fixed set of named colours, with Transparent as the last choice.
 */
namespace Torlafen.Common
{
    public enum AvailColors
    {
        Black,
        Cyan,
        Magenta,
        Yellow,
        Red,
        Green,
        Purple,
        Transparent
    }
}
