using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Print;
using Torlafen.Print.Connection;

namespace Torlafen.Tests.Print.Core
{
    /// <summary>A device stand-in: answers each status read with Status and keeps every command sent.</summary>
    public sealed class StandInDevice : IConnectToDevice, IDeviceInstance
    {
        public StandInDevice(byte[] status) => Status = status;

        public byte[] Status { get; set; }
        public List<byte[]> Sent { get; } = new List<byte[]>();

        public string ClassUri => "USB";
        public string InstanceUri => "StandIn";
        public IDeviceInstance DeviceInstance => this;
        public PortTypes PortType => PortTypes.USB;
        public string GetInterfaceName() => "Stand-in";

        public Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size) =>
            Task.FromResult(Either<ConnectionIssues, byte[]>.Right(Status));

        public Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes)
        {
            lock (Sent) Sent.Add(bytes.ToArray());
            return Task.FromResult(Maybe<ConnectionIssues>.No);
        }

        public Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream)
        {
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            return SendCommandBytesAsync(memory.ToArray());
        }

        public override string ToString() => GetInterfaceName();

        /// <summary>A standard frame of the given size: 01 N ... CHK 04, CHK the sum of bytes 1..N-1.</summary>
        public static byte[] StandardFrame(int size, params (int offset, byte[] bytes)[] fields)
        {
            var frame = new byte[size];
            frame[0] = 0x01;
            frame[1] = (byte)(size - 2);
            foreach (var (offset, bytes) in fields) bytes.CopyTo(frame, offset);
            frame[size - 2] = (byte)frame.Skip(1).Take(size - 3).Sum(b => b);
            frame[size - 1] = 0x04;
            return frame;
        }

        /// <summary>A legacy frame of the given size: 1B 04 S followed by S bytes.</summary>
        public static byte[] LegacyFrame(int size, params (int offset, byte[] bytes)[] fields)
        {
            var frame = new byte[size];
            frame[0] = 0x1B;
            frame[1] = 0x04;
            frame[2] = (byte)(size - 3);
            foreach (var (offset, bytes) in fields) bytes.CopyTo(frame, offset);
            return frame;
        }

        /// <summary>An idle LX500 status frame (128 bytes) with the given model number.</summary>
        public static byte[] LX500Frame(byte modelNumber = 10) => StandardFrame(128,
            (2, new[] { (byte)'S' }), (29, new[] { modelNumber }), (33, new[] { (byte)'I' }),
            (44, new byte[] { 0x01, 0x2C }), (60, new byte[] { 0x00, 0x01, 0xE2, 0x40 }));
    }
}
