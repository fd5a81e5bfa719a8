using System.Collections.Generic;
using Torlafen.Common.Logging;
using Torlafen.Print.DeviceInterface;

namespace Torlafen.Print.Connections.Proxy
{
    /// <summary>
    /// Joins a proxy server to a device: commands the clients send are forwarded to the device,
    /// and data read from the device is written to the clients.
    /// </summary>
    public class ProxyConnectionAdapter
    {
        public ProxyConnectionAdapter(IProxyConnectionServer server, IInteractionInterface interactionInterface, ITrace trace)
        {
            Server = server;
            InteractionInterface = interactionInterface;
            Trace = trace;
            Server.CommandReceived += Server_CommandReceived;
            InteractionInterface.ConnectionMonitor.DataReceived += ConnectionMonitor_DataReceived;
        }

        public IInteractionInterface InteractionInterface { get; }

        public IProxyConnectionServer Server { get; }

        public ITrace Trace { get; }

        private void ConnectionMonitor_DataReceived(object sender, IReadOnlyList<byte> bytes)
        {
            Server.WriteInputData(bytes);
        }

        private async void Server_CommandReceived(object sender, IReadOnlyList<byte[]> commands)
        {
            foreach (var command in commands)
            {
                if (!await InteractionInterface.SafeSendCommandAsync(command).ConfigureAwait(false))
                {
                    Trace.Warning($"Proxy command could not be sent to the device. [Length: {command.Length}]");
                }
            }
        }
    }
}
