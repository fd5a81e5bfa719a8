/*
 * Reports whether the cartridge can be changed, and whether it is installed normally, invalid or
 * missing.
 */
namespace Torlafen.Print.Modules
{
    public enum CartridgeInstallStates
    {
        Normal,
        Invalid,
        Missing
    }

    public interface ICarrierInfo
    {
        bool CanChangeCartridge { get; }
        CartridgeInstallStates CartridgeInstallState { get; }
    }
}
