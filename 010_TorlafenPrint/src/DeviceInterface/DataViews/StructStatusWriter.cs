/*
 * Exposes a cached struct status as raw marshalled bytes, as a status dump or as text, reading
 * Cache.Value afresh on each call.
 */
using System.IO;
using Torlafen.Print.Cache;
using Torlafen.Print.Modules;
using Torlafen.Print.StatusParsing;
using Torlafen.Print.Utilities;

namespace Torlafen.Print.DeviceInterface.DataViews
{
    public class StructStatusWriter<TStatus> : IStatusWriter
        where TStatus : struct
    {
        public StructStatusWriter(IReadonlyCache<TStatus> cache)
        {
            Cache = cache;
        }

        public IReadonlyCache<TStatus> Cache { get; }

        public byte[] GetStatusBytes()
        {
            return ByteUtilities.ManagedObjectToBytes(Cache.Value);
        }

        public StatusDump GetStatusDump()
        {
            // The cache is read once, so the dump's object and its bytes come from the same
            // snapshot even if the cache changes between reads.
            TStatus status = Cache.Value;
            byte[] bytes = ByteUtilities.ManagedObjectToBytes(status);
            return StatusDump.FromStatusObject(status, bytes);
        }

        public void WriteStatusData(TextWriter writer)
        {
            StatusUtility.WriteStatusData(writer, Cache.Value);
        }
    }
}
