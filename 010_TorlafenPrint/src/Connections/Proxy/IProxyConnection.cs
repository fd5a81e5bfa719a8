/*
 * Contracts for relaying device traffic through a proxy. A factory may build a server for a
 * device, and that server raises CommandReceived with batches of byte arrays and accepts input
 * data. A client parses input into such batches or returns a ConnectionIssues.
 */
using System;
using System.Collections.Generic;
using Optional;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Connections.Proxy
{
    public interface IProxyFactory
    {
        Option<IProxyConnectionServer> CreateServer(Printers.IDevice device);
    }

    public interface IProxyConnectionServer : IDisposable
    {
        event EventHandler<IReadOnlyList<byte[]>> CommandReceived;
        void Start();
        void Stop();
        void WriteInputData(IReadOnlyList<byte> bytes);
    }

    public interface IProxyConnectionClient : IDisposable, IDeviceInstance
    {
        Option<IReadOnlyList<byte[]>, ConnectionIssues> ParseInput();
        Option<ConnectionIssues> WriteOutput(IEnumerable<byte> bytes);
    }
}
