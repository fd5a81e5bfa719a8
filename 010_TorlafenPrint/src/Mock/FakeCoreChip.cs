/*
 * Stands in for the core chip, with a settable firmware version of 1.0.0 and a settable PgaVersion
 * of 5.
 */
namespace Torlafen.Print.Mock;
using Torlafen.Print.Modules;

public class FakeCoreChip : ICoreChip
{
    public ChecksumDatedVersion FirmwareVersion { get; set; } = new ChecksumDatedVersion(new System.Version(1, 0, 0), new System.DateTime(2020, 01, 01), new FirmwareChecksum(0xAAAA));

    public int PgaVersion { get; set; } = 0x05;
}
