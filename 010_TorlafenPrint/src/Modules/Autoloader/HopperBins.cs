/*
 * Numbered from 1, so default(HopperBins) is 0 and names no bin.
 */
namespace Torlafen.Print.Modules.Autoloader
{
    public enum HopperBins
    {
        Bin1 = 1,
        Bin2 = 2,
        Bin3 = 3,
        Bin4 = 4
    }
}
