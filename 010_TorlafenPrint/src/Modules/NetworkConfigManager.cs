/*
 * Reads and changes the printer's network settings by way of the flash page. Each operation
 * fetches the latest flash page from FlashPageManager first. Changes replace its network
 * configuration and write the whole page back. The ignorePrinterErrors flag is passed unchanged to
 * both the read and the write.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;

// ReSharper disable RedundantIfElseBlock
namespace Torlafen.Print.Modules
{
    public class NetworkConfigManager
    {
        internal NetworkConfigManager(FlashPageManager flashPage, ITrace trace)
        {
            FlashPage = flashPage;
            Trace = trace;
        }

        private FlashPageManager FlashPage { get; }

        private ITrace Trace { get; }

        public async Task<Boolean> ClearNetworkConfigAsync(Boolean ignorePrinterErrors)
        {
            // Read-modify-write: the current page is fetched so that every other flash page value
            // is written back unchanged. The result is dereferenced without a null check.
            var data = await FlashPage.TryGetLatestFlashPageAsync(ignorePrinterErrors).ConfigureAwait(false);
            Trace.Verbose($"Clearing the network configuration. [Old: {data.NetworkConfig}]");
            // Clearing means dynamic IP with no address, subnet mask or gateway.
            var newData = data.SetNetworkConfig(new NetworkConfiguration(DhcpModes.DynamicIp, null, null, null));

            Trace.Info("Setting flash page to clear network config");
            // Success depends only on SetFlashPageValues. A false result is logged as a warning
            // and returned rather than thrown.
            if (await FlashPage.SetFlashPageValues(newData, ignorePrinterErrors).ConfigureAwait(false))
            {
                Trace.Info("Successfully sent command to clear network config through flash page.");
                return true;
            }

            Trace.Warning("Failed to send command to clear network config through flash page");
            return false;
        }

        public async Task<NetworkConfiguration> GetNetworkConfiguration(Boolean ignorePrinterErrors)
        {
            Trace.Verbose("Network Configuration requested. Requesting flash page.");
            // Read-only: the network configuration is taken straight from the freshly fetched
            // page, and nothing is written back.
            var data = await FlashPage.TryGetLatestFlashPageAsync(ignorePrinterErrors).ConfigureAwait(false);
            Trace.Verbose($"Network Configuration retrieved from flash page. [Configuration: {data.NetworkConfig}]");
            return data.NetworkConfig;
        }

        public async Task<Boolean> SetNetworkConfiguration(NetworkConfiguration configuration, Boolean ignorePrinterErrors)
        {
            Trace.Verbose($"Network config modification requested. [Config: {configuration}]");
            // Fetched right before the write so the new configuration is merged into the printer's
            // current values.
            var data    = await FlashPage.TryGetLatestFlashPageAsync(ignorePrinterErrors).ConfigureAwait(false);
            var newData = data.SetNetworkConfig(configuration);

            Trace.Info($"Setting Network Config through flash page. [Config: {configuration}] [NewFlashData: {newData}] [OldData: {data}]");
            if (await FlashPage.SetFlashPageValues(newData, ignorePrinterErrors).ConfigureAwait(false))
            {
                Trace.Info($"Flash Page set. Network Config saved. [Config: {configuration}]");
                return true;
            }

            Trace.Warning($"Failed to set the Network Config through flash page. [Config: {configuration}]");
            return false;
        }
    }
}
