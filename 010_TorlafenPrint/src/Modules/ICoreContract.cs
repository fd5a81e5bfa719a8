/*
 * Reads core chip version data from a status. The version-and-date and the checksum come back as
 * char arrays, and PgaVersion comes back as a byte.
 */
namespace Torlafen.Print.Modules
{
    public interface ICoreContract<TStatus>
    {
        //Core Info
        char[] Hc11VersionNumberAndDate(TStatus status);
        char[] Hc11Checksum(TStatus status);
        byte PgaVersion(TStatus status);
    }
}
