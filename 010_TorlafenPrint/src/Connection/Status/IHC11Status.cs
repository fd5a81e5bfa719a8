/*
 * Firmware checksum, date and version as strings, plus PgaVersion as an int.
 */
namespace Torlafen.Print.Connection.Status
{
    internal interface IHC11Status
    {
        string FirmwareChecksum { get; }
        string FirmwareDate { get; }
        string FirmwareVersion { get; }

        int PgaVersion { get; }
    }
}
