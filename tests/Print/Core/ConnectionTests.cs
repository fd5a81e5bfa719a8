/*
 * Checks that two ways of naming one USB device give equal, same-hash connections, and that a ping
 * sweep still completes when one of its pings throws.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print;
using Torlafen.Print.Connection;
using Xunit;

namespace Torlafen.Tests.Print.Core
{
    public class ConnectionTests
    {
        [Fact]
        public void UsbConnectionsToOneDeviceFromItsInstanceAndFromItsIdAreOneEntryOfASet()
        {
            var trace = new NullTracer();
            // Makes sure the USB enumeration key exists before any connection is built.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\USB")?.Close();
            var identifier = new UsbDeviceIdentifier(RegistryId.FromString("0F25"), RegistryId.FromString("0049"));
            // Both connections name VID 0F25 and PID 0049 under the same parent instance
            // "6&1A2B&0".
            var fromInstance = new UsbCalviTiapi(new UsbDeviceInstance(identifier, "6&1A2B&0&0000", "6&1A2B&0"), trace);
            var fromId = new UsbCalviTiapi(@"USB\VID_0F25&PID_0049\6&1A2B&0&USB001", new RegistryManager(trace), trace);

            Assert.Equal(fromInstance, fromId);
            // The set keeps one entry only if Equals and GetHashCode agree for the two objects.
            Assert.Single(new HashSet<UsbCalviTiapi> { fromInstance, fromId });
        }

        [Fact]
        public async Task PingSweepGoesOnPastAnAddressWhosePingThrows()
        {
            var explorer = new NetworkExplorer(new NullTracer());
            var processed = 0;
            explorer.PingSweepUpdated += (sender, progress) => Interlocked.Increment(ref processed);

            // Mono's ping throws for an IPv6 address.
            var sweep = explorer.MultiThreadedPingSweepAsync(
                new[] { IPAddress.IPv6Loopback.GetAddressBytes(), IPAddress.Loopback.GetAddressBytes() }, CancellationToken.None);

            // The 5-second delay caps the wait, so a sweep that hangs fails the test instead of
            // blocking it.
            Assert.Same(sweep, await Task.WhenAny(sweep, Task.Delay(5000)));
            // Both addresses count as processed, including the one whose ping threw.
            Assert.Equal(2, processed);
        }
    }
}
