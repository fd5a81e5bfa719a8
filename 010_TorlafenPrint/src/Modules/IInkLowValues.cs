/*
 * Each setter takes an InkLowValue and returns a bool result. The current dye and pigment values
 * read back as long.
 */
namespace Torlafen.Print.Modules
{
    public interface IInkLowValues
    {
        bool SetDyeLowValue(InkLowValue dyeLowValue);
        bool SetPigmentLowValue(InkLowValue pigmentLowValue);
        long DyeLowValue { get; }
        long PigmentLowValue { get; }
    }
}
