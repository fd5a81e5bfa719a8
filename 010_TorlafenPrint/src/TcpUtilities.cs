/*
 * Static string checks that tell IP address literals apart from syntactically valid DNS hostnames.
 */
using System;
using System.Net;

namespace Torlafen.Print
{
    public static class TcpUtilities
    {
        public static bool IsIpAddress(string potentialIpAddress)
        {
            return IPAddress.TryParse(potentialIpAddress, out _);
        }

        public static bool IsValidDnsHostname(string hostname)
        {
            var hasHostname = !string.IsNullOrEmpty(hostname);
            // A null hostname makes this lifted comparison false.
            var isValidLength = hostname?.Length <= 255;
            // IP literals are rejected here, because they are classified as addresses, not Dns.
            var isValidDnsName = Uri.CheckHostName(hostname) == UriHostNameType.Dns;

            return hasHostname && isValidLength && isValidDnsName;
        }
    }
}
