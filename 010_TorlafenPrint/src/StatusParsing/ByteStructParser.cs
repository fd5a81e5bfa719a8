/*
 * Turns a status packet into a TStatus value by copying its bytes into that structure's memory
 * layout. The expected byte count is fixed once at construction from the marshalled size of a
 * default TStatus, and each parse rejects packets of another length, or, when CoerceRecordType is
 * set, of another record type.
 */
using Torlafen.Print.Utilities;
using System;
using Torlafen.Print;
using Optional;
using Torlafen.Common.Logging;
using System.Linq;
using Torlafen.Print.PrinterDefinitions;
using System.Runtime.InteropServices;

namespace Torlafen.Print.StatusParsing
{
    public class ByteStructParser<TStatus> : IByteParser<TStatus>
    {
        public char? CoerceRecordType { get; init; } = null;

        public int Size { get; }
        private ITrace Trace { get; }

        public ByteStructParser(ITrace trace, System.Func<TStatus>? getDefault = null)
        {
            // Without a factory, default(TStatus) is measured; for a reference type that is null,
            // which Marshal.SizeOf rejects, so such types need getDefault.
            getDefault ??= () => default!;
            Size = Marshal.SizeOf(getDefault())!;
            Trace = trace;
        }

        public Option<TStatus, ByteReadingIssues> ParseBytes(StatusPacket bytes)
        {
            // The record type is checked before the size, so a packet wrong in both reports
            // RecordTypeMismatch and logs nothing.
            if (CoerceRecordType.HasValue)
            {
                if (bytes.RecordType != CoerceRecordType.Value)
                {
                    return Option.None<TStatus, ByteReadingIssues>(ByteReadingIssues.RecordTypeMismatch);
                }
            }

            if (bytes.Count != Size)
            {
                Trace.Verbose($"Incorrect status size. [Actual: {bytes.Count}] [Expected: {Size}]");
                return Option.None<TStatus, ByteReadingIssues>(ByteReadingIssues.IncorrectSize);
            }

            var retVal = ByteUtilities.BytesToManagedObject<TStatus>(bytes.ToArray());
            return retVal.Some<TStatus, ByteReadingIssues>();
        }
    }
}
