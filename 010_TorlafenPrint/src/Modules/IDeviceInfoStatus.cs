/*
 * Exposes device identity, temperature and print counters from status. It also offers the raw
 * status bytes, a StatusDump, or the status data written as text to a TextWriter.
 */
using System.IO;
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Utils;

namespace Torlafen.Print.Modules
{
	internal interface IDeviceInfoStatus
	{
		byte AmbientTemperature { get; }
		byte[] ErrorBytes { get; }
		byte ModelNumber { get; }
		byte OEM { get; }
		char ProductCode { get; }
		int RecordNumber { get; }
		uint TotalPrints { get; }

		byte[] GetStatusBytes();
		StatusDump GetStatusDump();
		void WriteStatusData(TextWriter writer);
	}
}
