/*
 * Device identity and counters taken from status, plus the raw status bytes and a way to dump the
 * status data to a TextWriter.
 */
using System.IO;

namespace Torlafen.Print.Connection.Status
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
        void WriteStatusData(TextWriter writer);
    }
}
