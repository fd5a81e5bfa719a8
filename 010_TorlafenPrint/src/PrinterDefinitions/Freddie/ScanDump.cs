/*
 * A Z-sensor scan dump ('Z' record), kept as the bytes the device sent.
 */
using System;
using System.Collections.Generic;
using Optional;
using Torlafen.Common.Logging;
using Torlafen.Print.StatusParsing;
using UnitsNet;

namespace Torlafen.Print.PrinterDefinitions.Freddie
{
    /// <summary>
    /// Wraps the payload of a scan packet. Turning it into a height needs a calibration dump as
    /// well.
    /// </summary>
    public class ScanDump
    {
        public ScanDump(IReadOnlyList<byte> data)
        {
            Data = data;
        }

        public IReadOnlyList<byte> Data { get; }

        /// <summary>
        /// Any non-empty payload counts, so an empty 'Z' packet still parses but reports no dump.
        /// </summary>
        public bool IsScanDumpAvailable => Data.Count > 0;

        /// <summary>
        /// The conversion of dump values into a height is not in the repository.
        /// </summary>
        public Length GetMaximumHeight(ScanCalibrationDump calibration) =>
            throw new NotSupportedException("The conversion of a Freddie scan dump into a height is not known.");

        public class Parser : IByteParser<ScanDump>
        {
            /// <summary>
            /// The offset is kept for callers to read, and ParseBytes does not use it.
            /// </summary>
            public Parser(ITrace trace, Length scanOffset)
            {
                Trace = trace;
                ScanOffset = scanOffset;
            }

            /// <summary>
            /// Null accepts every record type. For example, with 'Z' a 'z' packet is refused with
            /// RecordTypeMismatch.
            /// </summary>
            public char? ExpectedRecordType { get; init; } = null;

            public Length ScanOffset { get; }

            private ITrace Trace { get; }

            public Option<ScanDump, ByteReadingIssues> ParseBytes(StatusPacket packet)
            {
                if (ExpectedRecordType.HasValue && packet.RecordType != ExpectedRecordType.Value)
                {
                    return Option.None<ScanDump, ByteReadingIssues>(ByteReadingIssues.RecordTypeMismatch);
                }

                // A packet that passes the check always gives a dump, even one with no bytes.
                // IsScanDumpAvailable is what tells the two cases apart.
                return new ScanDump(packet.Bytes).Some<ScanDump, ByteReadingIssues>();
            }
        }
    }
}
