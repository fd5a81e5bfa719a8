/*
 * Talks to a printer over TCP/IP. Each operation runs an online check, opens its own byte stream
 * and either writes raw bytes or sends an HTTP request header to port 80 and parses the status,
 * flash or info page reply. Most failures come back as ConnectionIssues values inside Either,
 * Maybe or Option results. Format errors and some connection errors still propagate. The last
 * fetched info page is cached, and it drives both the flash-page support check and equality
 * between instances, while the last online-check result is carried into the next check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Common.Logging;
using Torlafen.Print.Cache;
using Torlafen.Print.Connection;
using Torlafen.Print.Connections.TcpPrinter;
using Torlafen.Print.Primitives;
using Torlafen.Print.OEM;
using Torlafen.Print.OEM.Sakura;

namespace Torlafen.Print
{
    [DebuggerDisplay("[Info: {ConnectionInfo}] [IsOnline: {IsOnline}]")]
    public class TcpCalviTiaPI : IConnectToDevice
    {
        /// <summary>
        /// Every page request in this class targets this port.
        /// </summary>
        private int HttpPort { get; } = 80;

        public TcpCalviTiaPI(ITcpConnectionInfo ipInfo, ITrace trace)
        {
            ConnectionInfo = ipInfo;
            Trace = trace;
        }

        public ITcpConnectionInfo ConnectionInfo { get; }
        /// <summary>
        /// Exposes the same object as ConnectionInfo.
        /// </summary>
        public IDeviceInstance DeviceInstance => ConnectionInfo;
        private ITrace Trace { get; }
        public PortTypes PortType => PortTypes.TCP_IP;

        public string GetInterfaceName()
        {
            return $"TCP/IP: {ConnectionInfo}";
        }

        /// <summary>
        /// Null until TryGetInfoPageAsync parses a page successfully, and never cleared afterwards.
        /// CheckFlashImplemented, TryGetNewInfoPage and Equals read it.
        /// </summary>
        public ValidatedObject<TcpInfoPage> CachedInfoPage { get; private set; }

        /// <summary>
        /// Starts false. Each online check receives the previous result and overwrites it.
        /// </summary>
        private bool LastPingResult { get; set; }

        public bool CheckFlashImplemented(byte pageNumber)
        {
            // Without a valid cached info page there is no Vid/Pid pair to look up, so every page
            // is reported as unsupported.
            if (CachedInfoPage == null || !CachedInfoPage.IsValid)
                return false;

            var guidA = CachedInfoPage.Value.Vid;
            var guidB = CachedInfoPage.Value.Pid;

            // The Vid/Pid pair from the cached info page is matched against the registered
            // plug-and-play IDs to identify the device model.
            var printer = RegisteredSwitches.Instance.PlugAndPlayIds.MatchValue(new UsbDeviceIdentifier(guidA, guidB));
            var dynamicValidPages = new List<byte> { 2, 3, 4, 65 };

            // Only the two EVO models accept dynamic pages, and only the four listed numbers. Page
            // 65 on a SignatureSlideEVO gives true, page 1 gives false, and any page on an
            // unmatched model gives false.
            return printer switch
            {
                TorlafenDevices.SignatureCassetteEVO or TorlafenDevices.SignatureSlideEVO =>
                    dynamicValidPages.Contains(pageNumber),
                _ => false
            };
        }

        /// <summary>
        /// Right holds the parsed status bytes. Left is ConnectionNotCreated when no connection was
        /// made, InvalidFormat when parsing yields nothing, and ReadFailed for any exception, which
        /// is swallowed without logging.
        /// </summary>
        public async Task<Either<ConnectionIssues, byte[]>> ReadStatusOutputAsync(int size)
        {
            try
            {
                Trace.Verbose($"Attempting to connect for Status Output. [Connection: {this}]");
                // The connection is disposed when the method exits. A null result means the device
                // failed the online check.
                using var connection = await TryConnectTcpAsync().ConfigureAwait(false);

                if (connection == null)
                {
                    Trace.Verbose($"Connection failed. Returning null for Status Output. [Connection: {this}]");
                    return Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ConnectionNotCreated);
                }

                var request = HttpPage.GetRequestHeaderData(StatusPageDefinition.RelativeUrl, ConnectionInfo.IpAddress.ToString());
                var response = await connection.RequestResponseAsync(request, HttpPort).ConfigureAwait(false);
                var content = StatusPageDefinition.ParseContent(response);

                return content.Match(some => Either<ConnectionIssues, byte[]>.Right(some), () => Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.InvalidFormat));
            }
            catch (Exception)
            {
                return Either<ConnectionIssues, byte[]>.Left(ConnectionIssues.ReadFailed);
            }
        }

        /// <summary>
        /// Returns No on success and Yes with the issue otherwise: ConnectionNotCreated without a
        /// connection, and WriteFailed when the write reports false or throws. Exceptions are
        /// logged as warnings.
        /// </summary>
        public async Task<Maybe<ConnectionIssues>> SendByteStreamAsync(System.IO.Stream stream)
        {
            try
            {
                Trace.Verbose($"Attempting to connect to send Byte Stream. [Connection: {this}]");
                using var connection = await TryConnectTcpAsync().ConfigureAwait(false);

                if (connection == null)
                {
                    Trace.Verbose($"Connection failed. Returning false for Stream transmission. [Connection: {this}]");
                    return Maybe<ConnectionIssues>.Yes(ConnectionIssues.ConnectionNotCreated);
                }

                var success = await connection.WriteStreamAsync(stream).ConfigureAwait(false);

                if (!success)
                {
                    return Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed);
                }

                return Maybe<ConnectionIssues>.No;
            }
            catch (Exception e)
            {
                Trace.Warning(ExceptionMessage.Handled(e, "Unexpected exception sending data stream."));
                return Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed);
            }
        }

        /// <summary>
        /// Follows the same flow as SendByteStreamAsync, except the bytes are materialised into an
        /// array before the write.
        /// </summary>
        public async Task<Maybe<ConnectionIssues>> SendCommandBytesAsync(IEnumerable<byte> bytes)
        {
            try
            {
                Trace.Verbose($"Attempting to connect to send Command Bytes. [Connection: {this}]");
                using var connection = await TryConnectTcpAsync().ConfigureAwait(false);

                if (connection == null)
                {
                    Trace.Verbose($"Connection failed. Returning false for Command attempt. [Connection: {this}]");
                    return Maybe<ConnectionIssues>.Yes(ConnectionIssues.ConnectionNotCreated);
                }

                var success = await connection.WriteBytesAsync(bytes.ToArray()).ConfigureAwait(false);

                if (!success)
                {
                    return Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed);
                }

                return Maybe<ConnectionIssues>.No;
            }
            catch (Exception e)
            {
                Trace.Warning(ExceptionMessage.Handled(e, "Unexpected exception sending command."));
                return Maybe<ConnectionIssues>.Yes(ConnectionIssues.WriteFailed);
            }
        }

        /// <summary>
        /// Returns No when offline, when the connection is refused, or when the reply does not
        /// parse for responseId. Other connection errors propagate, and a FormatException is logged
        /// and then rethrown.
        /// </summary>
        public async Task<Maybe<TcpFlashPage>> TryGetFlashPageAsync(byte pageNumber, int responseId, System.Threading.CancellationToken token = default)
        {
            string logDetail = $" [Page: {pageNumber}] [Connection: {this}]";
            try
            {
                Trace.Verbose($"Attempting to connect for flash page.{logDetail}");
                using var connection = await TryConnectTcpAsync().ConfigureAwait(false);

                if (connection == null)
                {
                    Trace.Verbose($"Connection failed. Returning null for flash page.{logDetail}");
                    return Maybe<TcpFlashPage>.No;
                }

                var request = HttpPage.GetRequestHeaderData(FlashPageDefinition.RelativeUrl(pageNumber), ConnectionInfo.IpAddress.ToString());
                // The same request is sent twice on one connection with a 150 ms pause between.
                // The first reply is discarded and only the second is parsed. The token reaches
                // the requests but not the delay.
                await connection.RequestResponseAsync(request, HttpPort, token).ConfigureAwait(false);
                await Task.Delay(150).ConfigureAwait(false);
                var response = await connection.RequestResponseAsync(request, HttpPort, token).ConfigureAwait(false);
                var maybePage = FlashPageDefinition.ParseContent(response, responseId);
                return maybePage.Match(page => Maybe<TcpFlashPage>.Yes(page), () => Maybe<TcpFlashPage>.No);
            }
            catch (ConnectionErrorException e) when (e.InnerException.Message.Contains("refuse"))
            {
                Trace.Verbose($"Connection refused. Returning null for flash page.{logDetail}");
                return Maybe<TcpFlashPage>.No;
            }
            catch (FormatException e)
            {
                Trace.Warning(ExceptionMessage.Handled(e, $"Flash page string was entered with bad format.{logDetail}"));
                throw;
            }
        }

        /// <summary>
        /// Some holds the parsed page. None carries DeviceNotFound when no connection was made,
        /// CommunicationFailed when the connection is refused, and InvalidFormat when the reply
        /// does not parse.
        /// </summary>
        public async Task<Optional.Option<TcpInfoPage, ConnectionIssues>> TryGetInfoPageAsync(System.Threading.CancellationToken token = default)
        {
            try
            {
                Trace.Verbose($"Attempting to connect for info page. [Connection: {this}]");
                using var connection = await TryConnectTcpAsync().ConfigureAwait(false);

                if (connection == null)
                {
                    Trace.Verbose($"Connection failed, cannot get info page. [Connection: {this}]");

                    return Optional.Option.None<TcpInfoPage, ConnectionIssues>(ConnectionIssues.DeviceNotFound);
                }

                var request = HttpPage.GetRequestHeaderData(InfoPageDefinition.RelativeUrl, ConnectionInfo.IpAddress.ToString());
                var response = await connection.RequestResponseAsync(request, HttpPort, token).ConfigureAwait(false);
                var maybeInfo = InfoPageDefinition.ParseContent(response);

                return maybeInfo
                    .Map(page =>
                    {
                        // The cache is replaced only on a successful parse, so a failed fetch
                        // leaves the previous page in place.
                        CachedInfoPage = new ValidatedObject<TcpInfoPage>(page);

                        return CachedInfoPage.Value;
                    })
                    .WithException(ConnectionIssues.InvalidFormat);
            }
            catch (ConnectionErrorException e) when (e.InnerException.Message.Contains("refuse"))
            {
                Trace.Verbose($"Connection refused. Returning null for info page. [Connection: {this}]");
                return Optional.Option.None<TcpInfoPage, ConnectionIssues>(ConnectionIssues.CommunicationFailed);
            }
            catch (FormatException e)
            {
                Trace.Warning(ExceptionMessage.Handled(e, "Info string was entered with bad format."));
                throw;
            }
        }

        /// <summary>
        /// A host string that parses as an IP address is used directly. Anything else is wrapped in
        /// a DnsHostname and handled by CachedDnsConnectionInfo.
        /// </summary>
        internal static TcpCalviTiaPI FromPortInfo(TcpIpPortInfo portInfo, ITrace trace)
        {
            var hostAddress = portInfo.HostAddress;
            return IPAddress.TryParse(hostAddress, out var address)
                ? new TcpCalviTiaPI(new SimpleIpConnectionInfo(address, trace), trace)
                : new TcpCalviTiaPI(new CachedDnsConnectionInfo(new DnsHostname(hostAddress), trace), trace);
        }

        /// <summary>
        /// Never throws. Any exception or None result falls back to the cached page, which is null
        /// if no fetch has ever succeeded.
        /// </summary>
        internal async Task<TcpInfoPage> TryGetNewInfoPage()
        {
            try
            {
                var maybePage = await TryGetInfoPageAsync().ConfigureAwait(false);

                return maybePage.Match(newPage => newPage, issues => CachedInfoPage?.Value);
            }
            catch
            {
                return CachedInfoPage?.Value;
            }
        }

        private async Task<TcpIpByteStream> TryConnectTcpAsync()
        {
            // The previous result is passed into the check and then replaced by the new one.
            LastPingResult = await ConnectionInfo.CheckIsOnlineAsync(LastPingResult).ConfigureAwait(false);
            // Callers map this null to their own "not connected" result.
            if (!LastPingResult)
                return null;

            try
            {
                return await TcpIpByteStream.TryCreateStreamAsync(ConnectionInfo.IpAddress.ToString(), Trace).ConfigureAwait(false);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first one that applies decides: equal connection
        /// info, then both cached host names compared case-insensitively, then one cached host name
        /// against the other side's DNS hostname, then two DNS hostnames, and finally the IP
        /// addresses. For example, two instances without cached pages, both built from IP literals,
        /// reach the IP comparison if their connection infos differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TcpCalviTiaPI other))
            {
                return false;
            }

            if (Equals(ConnectionInfo, other.ConnectionInfo))
            {
                return true;
            }

            var otherTcpPage = other.CachedInfoPage?.Value;
            var tcpPage = CachedInfoPage?.Value;

            // Cached pages take precedence over how each instance was addressed. An IP-built
            // instance and a hostname-built instance therefore match once both have fetched pages
            // carrying the same host name.
            if (tcpPage != null && otherTcpPage != null)
            {
                return string.Equals(tcpPage.HostName, otherTcpPage.HostName, StringComparison.InvariantCultureIgnoreCase);
            }

            var dnsConnection = ConnectionInfo as CachedDnsConnectionInfo;
            var otherDnsConnection = other.ConnectionInfo as CachedDnsConnectionInfo;

            if (tcpPage != null && otherDnsConnection != null)
            {
                return otherDnsConnection.Hostname.MatchDeviceName(tcpPage.HostName);
            }

            if (otherTcpPage != null && dnsConnection != null)
            {
                return dnsConnection.Hostname.MatchDeviceName(otherTcpPage.HostName);
            }

            if (dnsConnection != null && otherDnsConnection != null)
            {
                return dnsConnection.Hostname.CompareHostName(otherDnsConnection.Hostname);
            }

            // Reached when at most one side is DNS-based and no host-name comparison applied.
            return EqualityComparer<IPAddress>.Default.Equals(ConnectionInfo.IpAddress, other.ConnectionInfo.IpAddress);
        }

        public override string ToString()
        {
            return $"{ConnectionInfo}";
        }
    }
}
