/*
 * Implicit values are Normal 0, InkLow 1 and InkEmpty 2, so the default is Normal.
 */
namespace Torlafen.Print.Modules
{
    public enum InkStates
    {
        Normal,
        InkLow,
        InkEmpty
    }
}
