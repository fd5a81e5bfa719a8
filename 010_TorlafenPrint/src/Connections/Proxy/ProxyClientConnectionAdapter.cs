/*
 * Turns the synchronous proxy client calls into already completed tasks and maps its Option
 * results onto the Either and Maybe types of IConnectToDevice. Dispose is passed on to the proxy,
 * so the adapter owns the client it was given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Connections.Proxy
{
    /// <summary>
    /// Presents a proxy client as a device connection: status is the input the proxy received,
    /// commands and streams go out through the proxy.
    /// </summary>
    public class ProxyClientConnectionAdapter : IConnectToDevice, IDisposable
    {
        public ProxyClientConnectionAdapter(IProxyConnectionClient proxy)
        {
            Proxy = proxy;
        }

        public IProxyConnectionClient Proxy { get; }

        public IDeviceInstance DeviceInstance => Proxy;

        public PortTypes PortType => PortTypes.Proxy;

        public void Dispose() => Proxy.Dispose();

        public string GetInterfaceName() => $"Proxy: {Proxy.ClassUri}/{Proxy.InstanceUri}";

        public Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size)
        {
            // All pending input packets are joined in order into one array; for example, packets
            // of 3 and 5 bytes give one 8-byte result.
            return Task.FromResult(Proxy.ParseInput().Match(
                inputs => Either<ConnectionIssues, byte[]>.Right(inputs.SelectMany(b => b).ToArray()),
                issue => Either<ConnectionIssues, byte[]>.Left(issue)));
        }

        public async Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream)
        {
            // The whole stream is buffered in memory and then sent as a single command.
            using var memory = new MemoryStream();
            await stream.CopyToAsync(memory).ConfigureAwait(false);
            return await SendCommandBytesAsync(memory.ToArray()).ConfigureAwait(false);
        }

        public Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes)
        {
            // A Some issue from the proxy becomes Maybe.Yes(issue), and None, meaning success,
            // becomes Maybe.No.
            return Task.FromResult(Proxy.WriteOutput(bytes).Match(
                issue => Maybe<ConnectionIssues>.Yes(issue),
                () => Maybe<ConnectionIssues>.No));
        }

        public override string ToString() => GetInterfaceName();
    }
}
