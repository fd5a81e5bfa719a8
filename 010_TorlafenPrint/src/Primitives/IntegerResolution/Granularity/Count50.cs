/*
 * Supplies a fixed resolution granularity of 50 counts per unit.
 */
namespace Torlafen.Print.Primitives.IntegerResolution.Granularity;

public class Count50: IResolutionProvider
{
    public int CountsPerUnit => 50;
}
