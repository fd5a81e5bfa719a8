/*
 * Numeric ribbon model codes, with Invalid at 0 and Missing at 255.
 */
namespace Torlafen.Print.Connection.Status
{
    internal enum RibbonModels
    {
        Invalid = 0,
        Mono = 1,
        TwoColor = 2,
        ThreeColor = 3,
        CMYK = 4,
        Missing = 255
    }
}
