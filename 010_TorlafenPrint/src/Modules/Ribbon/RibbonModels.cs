/*
 * Invalid is 0 and the default; Missing uses 0xFF, the top byte value.
 */
namespace Torlafen.Print.Modules.Ribbon
{
    public enum RibbonModels
    {
        Invalid = 0x00,
        Mono = 0x01,
        TwoColor = 0x02,
        ThreeColor = 0x03,
        CMYK = 0x04,
        Missing = 0xFF
    }
}
