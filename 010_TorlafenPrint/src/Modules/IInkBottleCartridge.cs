/*
 * Holds the cartridge state, and for each of cyan, magenta and yellow an InkBottleInfo and a byte
 * count of printhead changes. A flag reports whether every bottle is present.
 */
namespace Torlafen.Print.Modules
{
    public interface IInkBottleCartridge
    {
        SimpleCartridgeState CartridgeState { get; }
        InkBottleInfo CyanBottle { get; }
        byte CyanChangesForPrinthead { get; }
        bool IsEveryBottlePresent { get; }
        InkBottleInfo MagentaBottle { get; }
        byte MagentaChangesForPrinthead { get; }
        InkBottleInfo YellowBottle { get; }
        byte YellowChangesForPrinthead { get; }
    }
}
