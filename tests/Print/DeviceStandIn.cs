using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Print;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.PrinterDefinitions.LX500;
using Torlafen.Print.Printers;
using Torlafen.Print.Printers.LX500Definitions;
using Torlafen.Print.Registration.DeviceFactory;

namespace Torlafen.Tests.Print
{
    /// <summary>
    /// Stand-in for a printer on the wire: answers each status read with Status (a failed read while it is null)
    /// and keeps every command and byte stream sent to it.
    /// </summary>
    public sealed class DeviceStandIn : IConnectToDevice, IDeviceInstance
    {
        public DeviceStandIn(byte[] status = null) => Status = status;

        public byte[] Status { get; set; }

        public List<byte[]> Sent { get; } = new List<byte[]>();

        public string ClassUri => "USB";

        public string InstanceUri => "StandIn";

        public IDeviceInstance DeviceInstance => this;

        public PortTypes PortType => PortTypes.USB;

        public string GetInterfaceName() => "Stand-in";

        public override string ToString() => GetInterfaceName();

        public Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size) =>
            Task.FromResult(Status == null
                ? Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ReadFailed)
                : Either<ConnectionIssues, byte[]>.Right(Status));

        public Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes)
        {
            lock (Sent) Sent.Add(bytes.ToArray());
            return Task.FromResult(Maybe<ConnectionIssues>.No);
        }

        public Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            return SendCommandBytesAsync(copy.ToArray());
        }

        /// <summary>Builds the printer on this device through the factory, as DeviceCollection does for a device without a print queue.</summary>
        public Task<TPrinter> ConnectAsync<TPrinter, TStatus, TCommand, TContract>(
            StructStatusPrinterFactory<TPrinter, TStatus, TCommand, TContract> factory)
            where TPrinter : ITorlafenPrinter
            where TStatus : struct
            where TCommand : IPrinterCommand
            where TContract : IManagedContract<TStatus>, new() =>
            factory.ConstructConstrainedDevice(this, null, new TraceSource("Tests"));

        /// <summary>The LX500 factory that TorlafenDeviceFactories.LX500 wraps for the RX500 subtype.</summary>
        public static StructStatusPrinterFactory<LX500Printer, LX500Status, LX500ByteCommand, StatusContractLX500> LX500Factory =>
            (StructStatusPrinterFactory<LX500Printer, LX500Status, LX500ByteCommand, StatusContractLX500>)
            ((SubTypedDeviceFactory<LX500Printer>)new TorlafenDeviceFactories().LX500).BaseFactory;

        /// <summary>An idle LX500 (model number 10).</summary>
        public static StatusFrame<LX500Status> IdleLX500() =>
            new StatusFrame<LX500Status>().Set("ModelNumber", 10).Set("SystemStatus", 'I');

        /// <summary>Frames the bytes as 01 N ... CHK 04, CHK the sum of bytes 1..N-1: the packet StandardStatusPacket.Parser accepts.</summary>
        public static byte[] StandardFrame(byte[] bytes)
        {
            var length = bytes.Length - 2;
            bytes[0] = 0x01;
            bytes[1] = (byte)length;
            bytes[bytes.Length - 2] = (byte)bytes.Skip(1).Take(length - 1).Sum(b => b);
            bytes[bytes.Length - 1] = 0x04;
            return bytes;
        }
    }

    /// <summary>The bytes of a status struct with fields set by name (multi-byte values big-endian), framed as the device sends them.</summary>
    public sealed class StatusFrame<TStatus> where TStatus : struct
    {
        private readonly byte[] _bytes = new byte[Marshal.SizeOf<TStatus>()];

        public StatusFrame<TStatus> Set(string field, ulong value, int size = 1)
        {
            var offset = (int)Marshal.OffsetOf<TStatus>(field);
            for (var i = 0; i < size; i++)
                _bytes[offset + i] = (byte)(value >> (8 * (size - 1 - i)));
            return this;
        }

        public StatusFrame<TStatus> SetBytes(string field, params byte[] bytes)
        {
            bytes.CopyTo(_bytes, (int)Marshal.OffsetOf<TStatus>(field));
            return this;
        }

        public byte[] Standard() => DeviceStandIn.StandardFrame((byte[])_bytes.Clone());

        /// <summary>1B 04 S followed by S bytes: the packet LegacyStatusPacket.Parser accepts.</summary>
        public byte[] Legacy()
        {
            var frame = (byte[])_bytes.Clone();
            frame[0] = 0x1B;
            frame[1] = 0x04;
            frame[2] = (byte)(frame.Length - 3);
            return frame;
        }
    }
}
