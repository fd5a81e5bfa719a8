/*
 * Two tongue positions, AtHome and AtCookie, with the implicit values 0 and 1.
 */
namespace Torlafen.Print
{
    public enum TongueInOutPositions
    {
        AtHome,
        AtCookie
    }
}
