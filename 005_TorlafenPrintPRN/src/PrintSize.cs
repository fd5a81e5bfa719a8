/*
 * Holds the fixed width and height of a print as UnitsNet lengths, so callers choose the unit.
 */
using UnitsNet;

namespace Torlafen.Print.PRN
{
    public class PrintSize
    {
        public PrintSize(Length width, Length height)
        {
            Width = width;
            Height = height;
        }

        public Length Width { get; }
        public Length Height { get; }
    }
}
