/*
 * Reports the firmware checksum, date and version as strings, plus an integer PGA version.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Utils.Status;

namespace Torlafen.Print.Modules
{
	internal interface IHC11Status
	{
		string FirmwareChecksum { get; }
		string FirmwareDate { get; }
		string FirmwareVersion { get; }
		int PgaVersion { get; }
	}
}
