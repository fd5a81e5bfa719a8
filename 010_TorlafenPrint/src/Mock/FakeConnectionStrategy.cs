/*
 * Provides a connection that touches no hardware. It reports a fixed USB device identity and
 * answers every read and send at once with a completed success result, so printer code can run its
 * connection path without a device.
 */
using Torlafen.Common.Functional;
using Torlafen.Print.Connection;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Torlafen.Print.Mock
{
    public class FakeConnectionStrategy : IConnectToDevice
    {
        /// <summary>
        /// Created once per strategy and never replaced, so repeated reads return the same
        /// instance.
        /// </summary>
        public IDeviceInstance DeviceInstance { get; } = new UsbDeviceInstance(new UsbDeviceIdentifier((RegistryId)"0F25", (RegistryId)"0032"), "0001", null);

        public PortTypes PortType { get; set; } = PortTypes.USB;

        public FakeConnectionStrategy()
        {
        }

        public string GetInterfaceName()
        {
            return "Fake Connection";
        }

        public Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size)
        {
            // The result is a zero-filled array of the requested length. A negative size throws
            // while the array is built, before any task exists.
            return Task.FromResult(Either<ConnectionIssues, byte[]>.Right(new byte[size]));
        }

        public Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream)
        {
            // The stream is not read; the call reports no connection issue.
            return Task.FromResult(Maybe<ConnectionIssues>.No);
        }

        public Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes)
        {
            return Task.FromResult(Maybe<ConnectionIssues>.No);
        }
    }
}
