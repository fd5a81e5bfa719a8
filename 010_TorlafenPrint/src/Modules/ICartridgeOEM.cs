/*
 * A read-only pair: the cartridge OEM ID the printer allows and the OEM ID of the cartridge that
 * is installed.
 */
namespace Torlafen.Print.Modules
{
    public interface ICartridgeOEM
    {
        AllowedCartridgeID AllowedCartridgeOemID { get; }
        AllowedCartridgeID InstalledCartridgeOemID { get; }
    }
}
