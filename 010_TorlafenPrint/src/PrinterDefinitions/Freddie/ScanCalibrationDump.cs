/*
 * A Z-sensor scan calibration dump ('z' record), kept as the bytes the device sent.
 */
using System.Collections.Generic;
using Optional;
using Torlafen.Common.Logging;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Print.PrinterDefinitions.Freddie
{
    /// <summary>
    /// Wraps the payload of a scan calibration packet. Its parser only filters packets by record
    /// type.
    /// </summary>
    public class ScanCalibrationDump
    {
        /// <summary>
        /// The list is stored as given, so an empty packet gives an empty dump.
        /// </summary>
        public ScanCalibrationDump(IReadOnlyList<byte> data)
        {
            Data = data;
        }

        public IReadOnlyList<byte> Data { get; }

        public class Parser : IByteParser<ScanCalibrationDump>
        {
            public Parser(ITrace trace)
            {
                Trace = trace;
            }

            /// <summary>
            /// Null accepts any record type. Set it in an initializer, for example to 'z', to turn
            /// other packets away.
            /// </summary>
            public char? ExpectedRecordType { get; init; } = null;

            private ITrace Trace { get; }

            public Option<ScanCalibrationDump, ByteReadingIssues> ParseBytes(StatusPacket packet)
            {
                // With ExpectedRecordType 'z', a packet of type 'Z' gives RecordTypeMismatch and
                // no dump.
                if (ExpectedRecordType.HasValue && packet.RecordType != ExpectedRecordType.Value)
                {
                    return Option.None<ScanCalibrationDump, ByteReadingIssues>(ByteReadingIssues.RecordTypeMismatch);
                }

                // Any packet that gets past the type check becomes a dump of its bytes. No other
                // issue is ever reported.
                return new ScanCalibrationDump(packet.Bytes).Some<ScanCalibrationDump, ByteReadingIssues>();
            }
        }
    }
}
