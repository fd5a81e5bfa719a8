/*
 * Tracks a TCP printer by host name, resolving it through DNS and caching an IP-based connection
 * for the address found. An online check pings the cached address. When there is no cached address
 * or the ping fails, it resolves the host again, and a newly found address replaces the cache and
 * is pinged in turn. The check stops when DNS finds nothing or returns the address already cached.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Cache;
using Torlafen.Print.Primitives;

namespace Torlafen.Print.Connections.TcpPrinter;

public class CachedDnsConnectionInfo : ITcpConnectionInfo
{
    public CachedDnsConnectionInfo(DnsHostname hostname, ITrace trace)
    {
        Hostname = hostname;
        Trace = trace;
    }

    public string ClassUri => "TCP/IP";

    public DnsHostname Hostname { get; }

    public string InstanceUri => Hostname.ToString();

    /// <summary>
    /// Null until the first successful resolution.
    /// </summary>
    public IPAddress IpAddress => CachedIp?.Value.IpAddress;

    ValidatedObject<SimpleIpConnectionInfo> CachedIp { get; set; }

    /// <summary>
    /// True when the last DNS query found an address. It chooses between Info and Verbose logging,
    /// so repeated failures for an unresolvable host stay at Verbose.
    /// </summary>
    bool PreviousDnsQueryResult { get; set; }
    bool PreviousPingResult { get; set; }

    ITrace Trace { get; }

    public async Task<bool> CheckIsOnlineAsync(bool logErrors)
    {
        return await EnsureUpdatedAndOnline(CachedIp is null)
            .ConfigureAwait(false);

        // The recursion ends because UpdateIpAddress returns false when DNS fails or returns the
        // cached address; each deeper call needs an address different from the one just found
        // offline.
        async Task<bool> EnsureUpdatedAndOnline(bool needsNewIp)
        {
            if (needsNewIp)
            {
                LogDnsUpdates($"Connection seems to be offline and connection built on host name. Updating IP from hostname. [HostAddress: {Hostname}]");

                var hasMadeIp = await UpdateIpAddress()
                    .ConfigureAwait(false);
                if (!hasMadeIp)
                    return false;
            }

            var isOnline = await CachedIp.Value.CheckIsOnlineAsync(logErrors)
                .ConfigureAwait(false);
            if (!isOnline)
            {
                return await EnsureUpdatedAndOnline(true)
                    .ConfigureAwait(false);
            }

            return true;
        }
    }

    /// <summary>
    /// Against a SimpleIpConnectionInfo it compares the current cached IP, so the result is false
    /// before any resolution and can change after a re-resolve.
    /// </summary>
    public bool Equals(ITcpConnectionInfo other)
    {
        if (other is CachedDnsConnectionInfo cachedDnsInfo)
        {
            return cachedDnsInfo.Hostname == Hostname;
        }

        if (other is SimpleIpConnectionInfo ipInfo)
        {
            return IpAddress is null
                ? false
                : object.Equals(IpAddress, ipInfo.IpAddress);
        }

        return false;
    }

    public override string ToString() => Hostname.ToString();

    void LogDnsUpdates(string message)
    {
        if (PreviousDnsQueryResult)
        {
            Trace.Info(message);
        }
        else
        {
            Trace.Verbose(message);
        }
    }

    private async Task<IPAddress> TryGetIpAddressFromDns()
    {
        try
        {
            var retries = 3;
            // This makes three attempts, since 3, 2 and 1 pass the test. A null result or a
            // SocketException moves on to the next attempt; any other exception reaches the outer
            // catch and ends all attempts.
            while (retries-- > 0)
            {
                try
                {
                    var ip = await Hostname.ResolveIpAddress()
                        .ConfigureAwait(false);

                    if (!(ip is null))
                    {
                        Trace.Info($"Found an IP address for the host name given.  [HostAddress: {Hostname}] [IP: {ip}]");
                        PreviousDnsQueryResult = true;
                        return ip;
                    }
                }
                catch (SocketException ex)
                {
                    Trace.Verbose("Socket exception ignored while discovering IP address. [Message: " + ex.Message + "]");
                }
            }

            var dnsQueryLog = $"Could not find any IPs for the host address given. [HostAddress: {Hostname}]";
            if (PreviousDnsQueryResult)
            {
                Trace.Info(dnsQueryLog);
            }
            else
            {
                Trace.Verbose(dnsQueryLog);
            }
            PreviousDnsQueryResult = false;
            return null;
        }
        catch (Exception ex)
        {
            Trace.Error($"Unexpected exception while refreshing DNS IP. [HostAddress: {Hostname}] [Message: {ex.Message}]");
            PreviousDnsQueryResult = false;
            return null;
        }
    }

    private async Task<bool> UpdateIpAddress()
    {
        var ip = await TryGetIpAddressFromDns().ConfigureAwait(false);

        // An address equal to the cached one counts as no update: the cache is left untouched and
        // the method reports false.
        if (ip is null || object.Equals(ip, CachedIp?.Value.IpAddress))
            return false;

        Trace.Info($"Found a new IP address for TCP connection. [OldIp: {CachedIp}] [NewIp: {ip}]");
        CachedIp = new ValidatedObject<SimpleIpConnectionInfo>(new SimpleIpConnectionInfo(ip, Trace));

        return true;
    }
}
