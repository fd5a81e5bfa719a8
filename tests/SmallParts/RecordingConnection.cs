using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Print;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Tests.SmallParts
{
    /// <summary>A device that keeps every byte stream sent to it and answers Status, or no status when null.</summary>
    public sealed class RecordingConnection : IConnectToDevice
    {
        public List<byte[]> Streams { get; } = new List<byte[]>();

        public byte[] Status { get; set; }

        /// <summary>A framed status packet of TStatus (SOH, length, ..., checksum, EOT) with the named one-byte fields set.</summary>
        public static byte[] StatusOf<TStatus>(params (string Field, byte Value)[] fields)
        {
            var bytes = new byte[Marshal.SizeOf(typeof(TStatus))];
            foreach (var (field, value) in fields)
                bytes[(int)Marshal.OffsetOf(typeof(TStatus), field)] = value;
            bytes[0] = 0x01;
            bytes[1] = (byte)(bytes.Length - 2);
            bytes[bytes.Length - 2] = ByteSequence.SimpleAdditionChecksum(bytes, 1, bytes[1] - 1);
            bytes[bytes.Length - 1] = 0x04;
            return bytes;
        }

        public IDeviceInstance DeviceInstance { get; } = null;

        public PortTypes PortType { get; } = PortTypes.USB;

        public string GetInterfaceName() => "Recording Connection";

        public Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size) =>
            Task.FromResult(Status == null
                ? Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.NoDataAvailable)
                : Either<ConnectionIssues, byte[]>.Right(Status));

        public Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            Streams.Add(copy.ToArray());
            return Task.FromResult(Maybe<ConnectionIssues>.No);
        }

        public Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes) =>
            Task.FromResult(Maybe<ConnectionIssues>.No);
    }
}
