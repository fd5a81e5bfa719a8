/*
 * Supported pen models, coded zero to three.
 */
namespace Torlafen.Print
{
    public enum PenModels
    {
        Rushmore = 0,
        Lotus = 1,
        DXL = 2,
        Juno = 3,
    }
}
