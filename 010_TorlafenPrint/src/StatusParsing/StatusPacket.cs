/*
 * Base for all status packet kinds: it wraps a read-only byte list and exposes it as an
 * IReadOnlyList<byte> by forwarding Count, the indexer and enumeration to that list. Each subclass
 * decides which byte is the record type.
 */
using System.Collections.Generic;

namespace Torlafen.Print.StatusParsing
{
    public abstract class StatusPacket : IReadOnlyList<byte>
    {
        public IReadOnlyList<byte> Bytes { get; }

        protected StatusPacket(IReadOnlyList<byte> bytes)
        {
            Bytes = bytes;
        }

        public int Count => Bytes.Count;

        public byte this[int index] => Bytes[index];
        public abstract char RecordType { get; }

        public IEnumerator<byte> GetEnumerator() => Bytes.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            => ((System.Collections.IEnumerable)Bytes).GetEnumerator();
    }
}
