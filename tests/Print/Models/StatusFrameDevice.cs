using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Print;
using Torlafen.Print.Connection;

namespace Torlafen.Tests.Print.Models
{
    // Stand-in for a connected printer: pushes a fixed status frame and records the commands sent to it.
    internal class StatusFrameDevice : IConnectToDevice
    {
        public StatusFrameDevice(byte[] frame)
        {
            Frame = frame;
        }

        public byte[] Frame { get; set; }

        public List<byte[]> Sent { get; } = new List<byte[]>();

        public IDeviceInstance DeviceInstance => null;

        public PortTypes PortType => PortTypes.USB;

        public string GetInterfaceName() => "stand-in";

        public Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size) =>
            Task.FromResult(Either<ConnectionIssues, byte[]>.Right(Frame));

        public Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream) =>
            Task.FromResult(Maybe<ConnectionIssues>.No);

        public Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes)
        {
            Sent.Add(bytes.ToArray());
            return Task.FromResult(Maybe<ConnectionIssues>.No);
        }

        // A standard status frame: 01 N type ... checksum 04, the checksum being the sum of bytes 1..N-1.
        public static byte[] StandardFrame(int length, params (int Offset, byte Value)[] fields)
        {
            var frame = new byte[length];
            frame[0] = 0x01;
            frame[1] = (byte)(length - 2);
            frame[2] = (byte)'2';
            foreach (var (offset, value) in fields) frame[offset] = value;
            frame[length - 2] = (byte)frame.Skip(1).Take(length - 3).Sum(b => b);
            frame[length - 1] = 0x04;
            return frame;
        }
    }
}
