using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Utilities;

namespace Torlafen.Print
{
    /// <summary>
    /// A generic class for handling buffer stream based statuses.
    /// Used for inspecting and parsing buffer stream based statuses.
    /// The BufferBasedStatus is validated using the provided validation can optional be parsed into a <see cref="TStatus"/> struct.
    /// </summary>
    /// <typeparam name="TStatus">The buffer status.</typeparam>
    public class ByteStatusParser<TStatus>
        where TStatus : struct
    {
        /// <summary>
        /// Constructs a new ByteBasedStatus for a printer.
        /// </summary>
        /// <param name="trace">Tracer for logging events.</param>
        public ByteStatusParser(ITrace trace) : this(trace, null) { }

        /// <summary>
        /// Constructs a new ByteBasedStatus for a printer.
        /// </summary>
        /// <param name="trace">Tracer for logging events.</param>
        /// <param name="validation">The validation method to use for this printer.</param>
        public ByteStatusParser(ITrace trace, Func<byte[], ITrace, bool> validation)
        {
            Size = Marshal.SizeOf(new TStatus());
            Trace = trace;

            Validation = validation ?? StatusValidations.DefaultValidation;
        }

        /// <summary>
        /// Method used for validating the stream and checking for corruption.
        /// </summary>
        public Func<byte[], ITrace, bool> Validation { get; }

        /// <summary>
        /// Expected size of the byte buffer. 
        /// </summary>
        public int Size { get; }

        /// <summary>
        /// Tracer for logging all events from parsing the current status.
        /// </summary>
        private ITrace Trace { get; }

        public async Task<TStatus?> GetAndParseStatusAsync(IConnectToDevice connector)
        {
            byte[] bytesRead = await ReadStatusBytes(connector).ConfigureAwait(false);
            if (bytesRead == null)
            {
                Trace.Verbose($"Bytes could not be read. [Connection: {connector}]");
                return null;
            }
            else
            {
                Trace.Verbose(DataMessage.FromBytes(bytesRead, "Bytes read successfully."));
            }

            return ParseStatusBytes(bytesRead);
        }

        /// <summary>
        /// Parses the buffer status as <see cref="TStatus"/>.
        /// Failures return as null.
        /// </summary>
        public TStatus? ParseStatusBytes(byte[] bytes)
        {
            if (bytes.Length != Size)
            {
                Trace.Verbose($"Incorrect status size. [Actual: {bytes.Length}] [Expected: {Size}]");
                return null;
            }

            if (!Validation(bytes, Trace))
                return null;

            return ByteUtilities.BytesToManagedObject<TStatus>(bytes);
        }

        /// <summary>
        /// Reads and returns <see cref="TStatus"/>'s buffer stream.
        /// </summary>
        /// <returns>The buffer status.</returns>
        public async Task<byte[]> ReadStatusBytes(IConnectToDevice connector)
        {
            try
            {
                Trace.Verbose($"Attempting to connect for status update. [Connection: {connector}]");
                return (await connector.ReadStatusOutputAsync(Size).ConfigureAwait(false)).Fold(issue => null, bytes => bytes);
            }
            catch (InvalidStatusException e)
            {
                Trace.Verbose(ExceptionMessage.Handled(e, "Failed to parse status. Invalid Status."));
                return null;
            }
            catch (ConnectionErrorException e)
            {
                Trace.Verbose(ExceptionMessage.Handled(e, "Bytes could not be read."));
                return null;
            }
        }
    }
}
