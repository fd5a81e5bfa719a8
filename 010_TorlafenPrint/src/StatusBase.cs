/*
 * Exposes the cached status struct in three forms: its raw bytes, a text dump written to a writer,
 * and a StatusDump built from the struct together with its bytes.
 */
using Torlafen.Print.Cache;
using Torlafen.Print.Modules;
using Torlafen.Print.Utilities;
using System.IO;

namespace Torlafen.Print
{
    internal abstract class StatusBase<TStatus> : StateCache<TStatus>
        where TStatus : struct
    {
        public byte[] GetStatusBytes() => BytesUtility.StructToBytes(Value);

        public void WriteStatusData(TextWriter writer) => StatusUtility.WriteStatusData(writer, Value);

        public StatusDump GetStatusDump()
        {
            var array = BytesUtility.StructToBytes(Value);
            return StatusDump.FromStatusObject(Value, array);
        }
    }
}
