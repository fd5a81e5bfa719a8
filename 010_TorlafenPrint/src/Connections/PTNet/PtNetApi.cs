/*
 * PTNet connection. No PTNet wire protocol is known, so this holds the port identity that the
 * callers read and answers every transfer with ConnectionNotCreated instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Connections.PTNet
{
    public class PtNetApi : IConnectToDevice
    {
        public PtNetApi(string queueName, PTNetPortInfo portInfo, ITrace trace)
        {
            QueueName = queueName;
            PortInfo = portInfo;
            Trace = trace;
        }

        public PtNetApi(string hostName, PtNetModels model)
            : this(hostName, new PTNetPortInfo($@"\\{hostName}\{model}Printer"), null)
        {
        }

        public string QueueName { get; }

        public PTNetPortInfo PortInfo { get; }

        public ITrace Trace { get; }

        public IDeviceInstance DeviceInstance => PortInfo;

        public PortTypes PortType => PortTypes.PTNet;

        public string GetInterfaceName() => PortInfo.PortName;

        public Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size) =>
            Task.FromResult(Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ConnectionNotCreated));

        public Task<Maybe<ConnectionIssues>> SendByteStreamAsync(Stream stream) =>
            Task.FromResult(Maybe<ConnectionIssues>.Yes(ConnectionIssues.ConnectionNotCreated));

        public Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes) =>
            Task.FromResult(Maybe<ConnectionIssues>.Yes(ConnectionIssues.ConnectionNotCreated));

        /// <summary>
        /// Sends the flash page request built by getCommand and returns the reply (4 leading bytes,
        /// then the 270-byte flash reply). Without a PTNet transport there is no reply.
        /// </summary>
        public Task<Either<ConnectionIssues, byte[]>> GetNewFlashPageAsync<TCommand>(Func<byte, TCommand> getCommand, byte pageNumber) =>
            Task.FromResult(Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ConnectionNotCreated));

        public override string ToString() => $"PTNet: {PortInfo.PortName}";
    }
}
