using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Cache;
using Torlafen.Print.Connection;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Tests.Print.Modules
{
    /// <summary>Stand-in for a printer on the wire: answers status reads with a framed status struct and records sent bytes.</summary>
    public sealed class StatusFrameDevice<TStatus> : IConnectToDevice where TStatus : struct
    {
        private readonly byte[] _status = new byte[Marshal.SizeOf<TStatus>()];

        public StatusFrameDevice(bool bigEndian) => BigEndian = bigEndian;

        public bool BigEndian { get; }

        public List<byte[]> Sent { get; } = new List<byte[]>();

        /// <summary>When set, status reads fail as a lost connection does.</summary>
        public bool Silent { get; set; }

        public IDeviceInstance DeviceInstance => null;

        public PortTypes PortType => PortTypes.USB;

        public string GetInterfaceName() => "Status frame device";

        public override string ToString() => GetInterfaceName();

        /// <summary>Writes a field of the status struct by name (multi-byte values in the device's byte order).</summary>
        public StatusFrameDevice<TStatus> Set(string field, ulong value, int size = 1)
        {
            var offset = (int)Marshal.OffsetOf<TStatus>(field);
            for (var i = 0; i < size; i++)
            {
                var shift = 8 * (BigEndian ? size - 1 - i : i);
                _status[offset + i] = (byte)(value >> shift);
            }
            return this;
        }

        public StatusFrameDevice<TStatus> SetBytes(string field, params byte[] bytes)
        {
            Array.Copy(bytes, 0, _status, (int)Marshal.OffsetOf<TStatus>(field), bytes.Length);
            return this;
        }

        /// <summary>Start 0x01, length, payload, additive checksum, end 0x04: the packet StandardStatusPacket.Parser accepts.</summary>
        public byte[] Frame()
        {
            var frame = (byte[])_status.Clone();
            var length = frame.Length - 2;
            frame[0] = 0x01;
            frame[1] = (byte)length;
            frame[frame.Length - 2] = (byte)frame.Skip(1).Take(length - 1).Sum(b => b);
            frame[frame.Length - 1] = 0x04;
            return frame;
        }

        public Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size) =>
            Task.FromResult(Silent
                ? Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ReadFailed)
                : Either<ConnectionIssues, byte[]>.Right(Frame()));

        public Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes)
        {
            Sent.Add(bytes.ToArray());
            return Task.FromResult(Maybe<ConnectionIssues>.No);
        }

        public Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream) =>
            Task.FromResult(Maybe<ConnectionIssues>.No);

        /// <summary>
        /// Builds the model as StructStatusPrinterFactory does (same ManagedInterfaceFactory, caches and packet parser),
        /// except for PrintQueueState.Empty(), whose job type needs System.Printing, absent under Mono.
        /// </summary>
        public async Task<TPrinter> ConnectAsync<TPrinter, TCommand, TContract>(
            Func<TContract, IManagedInterface<TStatus, TCommand>, PrintQueueMonitor, ITrace, TPrinter> constructor)
            where TPrinter : IDevice
            where TCommand : IPrinterCommand
            where TContract : IManagedContract<TStatus>, new()
        {
            var contract = new TContract();
            var trace = new NullTracer();
            var printQueueCache = new StateCache<PrintQueueState>(true);
            var deviceInterface = new ManagedInterfaceFactory().ManageStruct<TStatus, TCommand>(
                this, new StateCache<TStatus>(true), contract, trace, printQueueCache, new StandardStatusPacket.Parser());
            var printer = constructor(contract, deviceInterface, new PrintQueueMonitor(printQueueCache, trace), trace);
            await printer.UpdateStatusAsync().ConfigureAwait(false);
            return printer;
        }
    }
}
