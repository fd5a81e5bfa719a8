/*
 * The interface chip firmware version, which is dated but has no checksum, unlike the version in
 * ICoreChip.
 */
namespace Torlafen.Print.Modules
{
    public interface IInterfaceChip
    {
        DatedVersion FirmwareVersion { get; }
    }
}
