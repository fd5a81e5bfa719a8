/*
 * Checks whether a fixed IP address answers ping, trying up to Retries times with PingTimeout for
 * each attempt. Exceptions are caught per attempt, and only the last one is logged, at Warning or
 * Verbose depending on the caller's flag.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Primitives;

namespace Torlafen.Print.Connections.TcpPrinter;

public record SimpleIpConnectionInfo : ITcpConnectionInfo
{
    public SimpleIpConnectionInfo(IPAddress ipAddress, ITrace trace)
    {
        IpAddress = ipAddress;
        Trace = trace;
    }

    public string ClassUri => "TCP/IP";

    public string InstanceUri => IpAddress.ToString();

    public IPAddress IpAddress { get; }

    public TimeSpan PingTimeout { get; set; } = TimeSpan.FromMilliseconds(200);

    /// <summary>
    /// With zero or fewer retries no ping is sent, and the check reports offline.
    /// </summary>
    public int Retries { get; set; } = 3;

    ITrace Trace { get; }

    public async Task<bool> CheckIsOnlineAsync(bool showErrorMessage)
    {
        var retry = Retries;
        ExceptionMessage errorMessage = null;

        while (retry-- > 0)
        {
            try
            {
                // The synchronous Ping.Send runs on its own long-running task so the awaiting
                // caller's thread is not blocked. With the defaults, a dead host costs about three
                // 200 ms timeouts.
                var reply = await Task.Factory.StartNew(() =>
                {
                    using var ping = new Ping();
                    return ping.Send(IpAddress, (int)PingTimeout.TotalMilliseconds);
                }, TaskCreationOptions.LongRunning)
                .ConfigureAwait(false);

                Trace.Verbose($"Ping returned. [IpAddress: {IpAddress}] [PingStatus: {reply.Status}]");
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
            }
            catch (OperationCanceledException)
            {
                // A cancellation stops retrying at once.
                Trace.Warning($"Ping host operation was cancelled. [IP: {IpAddress}]");
                return false;
            }
            catch (PingException ex)
            {
                errorMessage = ExceptionMessage.Handled(ex, 
                    $"Generic Ping Exception encountered. [IP: {IpAddress}]");
            }
            catch (SocketException ex)
            {
                errorMessage = ExceptionMessage.Handled(ex,
                    $"Socket Exception in ping. [IP: {IpAddress}]");
            }
            catch(Exception ex)
            {
                errorMessage = ExceptionMessage.Handled(ex,
                    $"Unexpected exception in ping. [IP: {IpAddress}]");
            }
        }

        // A reply that is not Success records no error, so this logs only when some attempt threw,
        // and then only the latest exception.
        if (errorMessage is not null)
        {
            if (showErrorMessage)
            {
                Trace.Warning(errorMessage);
            }
            else
            {
                Trace.Verbose(errorMessage);
            }
        }

        Trace.Verbose($"Ping failed. Tcp connection was not online. [IpAddress: {IpAddress}]");
        return false;
    }

    public override string ToString() => IpAddress.ToString();

    public bool Equals(ITcpConnectionInfo other)
    {
        if (other is SimpleIpConnectionInfo ipInfo)
        {
            return object.Equals(ipInfo.IpAddress, IpAddress);
        }

        if (other is CachedDnsConnectionInfo cachedDnsInfo)
        {
            // This delegates to CachedDnsConnectionInfo so both sides compare the same way, with
            // its cached IP checked against this address.
            return cachedDnsInfo.Equals(this);
        }

        return false;
    }
}
