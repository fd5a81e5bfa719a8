/*
 * The ink state, the cartridge state and the number of cartridge changes.
 */
namespace Torlafen.Print.Modules
{
    public interface IInkCartridge
    {
        InkStates InkState { get; }
        InkCartridgeState Cartridge { get; }
        int NumCartridgeChanges { get; }
    }
}
