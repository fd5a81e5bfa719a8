/*
 * Wraps a checked DNS host name and sets its Source when constructed: Bonjour if the name contains
 * .local, Server otherwise. Source decides how MatchDeviceName trims the name before a
 * case-insensitive compare. TryParse repeats the constructor checks so it can return false instead
 * of throwing.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Torlafen.Print.Primitives;

public record DnsHostname
{
    public DnsHostname(string hostname)
    {
        // Rejects input that is null or empty, over 255 characters, or not classed as Dns by
        // Uri.CheckHostName, which includes IP address literals.
        if (string.IsNullOrEmpty(hostname)) throw new ArgumentNullException(nameof(hostname));
        if (hostname.Length > 255)
            throw new ArgumentOutOfRangeException(nameof(hostname), "Hostname length cannot exceed 255 characters");
        if (Uri.CheckHostName(hostname) != UriHostNameType.Dns)
            throw new ArgumentException("Hostname given was not a DNS type.", nameof(hostname));

        Hostname = hostname;
        // The match ignores case and finds .local anywhere in the name, not only at the end.
        Source =
            Hostname.IndexOf(".local", StringComparison.OrdinalIgnoreCase) >= 0
                ? DnsSources.Bonjour 
                : DnsSources.Server;
    }

    public string Hostname { get; }
    public DnsSources Source { get; }

    public bool CompareHostName(DnsHostname other)
    {
        // other must not be null.
        return string.Equals(Hostname, other.Hostname, StringComparison.InvariantCultureIgnoreCase);
    }

    public override string ToString()
    {
        return Hostname ?? "";
    }
    public bool MatchDeviceName(string deviceName)
    {
        switch (Source)
        {
            case DnsSources.Bonjour:
            {
                int indexOf = Hostname.IndexOf(".local", StringComparison.OrdinalIgnoreCase);
                // Keeps the text before the first .local, so Printer01.local matches printer01.
                string nameOnly = Hostname.Remove(indexOf);
                return string.Equals(nameOnly, deviceName, StringComparison.InvariantCultureIgnoreCase);
            }
            case DnsSources.Server:
            {
                int last = Hostname.Length - 1;
                // Drops one trailing dot, so host.example.com. is compared as host.example.com.
                string nameOnly = Hostname[last] == '.' ? Hostname.Remove(last) : Hostname;
                return string.Equals(nameOnly, deviceName, StringComparison.InvariantCultureIgnoreCase);
            }
            default:
                throw new NotImplementedException();
        }
    }

    public async Task<IPAddress?> ResolveIpAddress()
    {
        IPAddress[] ips = await Dns.GetHostAddressesAsync(Hostname).ConfigureAwait(false);
        // Returns null when no addresses come back; resolver exceptions reach the caller.
        return ips.Any() ? ips.First() : null;
    }


    /// <summary>
    /// These checks mirror the constructor's, so the constructor call below does not throw; keep
    /// the two in step.
    /// </summary>
    public static bool TryParse(string hostaddress, out DnsHostname? output)
    {
        if (string.IsNullOrEmpty(hostaddress))
        {
            output = null;
            return false;
        }
        if (hostaddress.Length > 255)
        {
            output = null;
            return false;
        }
        if (Uri.CheckHostName(hostaddress) != UriHostNameType.Dns)
        {
            output = null;
            return false;
        }
        
        output = new DnsHostname(hostaddress);
        return true;
    }
}
