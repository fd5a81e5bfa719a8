namespace Torlafen.Print.Modules.Autoloader;

/// <summary>
///     The running software versions in the hardware
/// </summary>
/// <remarks>
///     Notice that firmware and flipper are checksummed versions. This means that a
///     specific checksummed version is identified by this exact version number, built
///     on a specific date.<br />
///     <br />
///     But PGA is simply a version number. It is not "dated", so we just use an int to
///     identify a given semantic version number.
/// </remarks>
public record RobotVersion( ChecksumDatedVersion FirmwareVersion, int PgaVersion, ChecksumDatedVersion FlipperVersion,
                            string DisplayVersion )
{
}
