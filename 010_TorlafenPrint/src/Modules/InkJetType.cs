/*
 * Declared without values, so Dye is 0 and the default.
 */
namespace Torlafen.Print.Modules
{
    public enum InkJetType
    {
        Dye,
        Pigment,
        Edible
    }
}
