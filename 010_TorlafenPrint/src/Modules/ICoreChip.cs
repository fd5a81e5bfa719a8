/*
 * Core chip information: the PgaVersion number, and a firmware version that carries a checksum and
 * a date.
 */
namespace Torlafen.Print.Modules
{
    public interface ICoreChip
    {
        int PgaVersion { get; }
        ChecksumDatedVersion FirmwareVersion { get; }
    }
}
