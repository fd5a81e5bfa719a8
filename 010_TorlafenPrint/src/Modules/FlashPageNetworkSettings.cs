/*
 * Reads and writes network settings stored in the printer's info flash page, and reads the MAC
 * address from status octets. Each network operation reads the whole page, copies it with only
 * NetworkConfig changed, and writes the whole page back, so other page contents carry over. A MAC
 * address is written with a contract command, and that setter is exposed only through a Restricted
 * wrapper.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Modules
{
    public class FlashPageNetworkSettings<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>, INetworkConnection
        where TStatus : struct
        where TCommand : PrinterDefinitions.IPrinterCommand
    {
        public FlashPageNetworkSettings(INetworkContract<TStatus, TCommand> contract, IArbitraryFlashPage infoPage, IManagedInterface<TStatus, TCommand> printer, ITrace trace)
            : base(printer, trace)
        {
            InfoPage = infoPage;
            Contract = contract;
        }

        private INetworkContract<TStatus, TCommand> Contract { get; }

        private IArbitraryFlashPage InfoPage { get; }

        /// <summary>
        /// Each access builds a new Restricted wrapper around SetMacAddressAsync.
        /// </summary>
        public Restricted<Func<MacAddress, Task<bool>>> MacAddressAsyncSetter => new Restricted<Func<MacAddress, Task<bool>>>(SetMacAddressAsync);

        public MacAddress MacAddressValue
        {
            get
            {
                TStatus status = GetStatus();
                // Only octets 4 to 6 are read from the status; MacAddress.TorlafenMac builds the
                // address from them.
                return MacAddress.TorlafenMac(Contract.MacOctet4(status), Contract.MacOctet5(status), Contract.MacOctet6(status));
            }
        }

        /// <summary>
        /// A page that cannot be read returns false without writing anything. The cleared config is
        /// dynamic IP with the other three fields null.
        /// </summary>
        public async Task<bool> ClearNetworkConfigAsync(bool ignorePrinterErrors)
        {
            InfoPageFlashBuilder infoPage = await InfoPage.GetInfoPageAsync(ignorePrinterErrors).ConfigureAwait(false);

            if (infoPage is null)
            {
                Trace.Warning("Could not get info page to clear network configuration.");
                return false;
            }

            // The with expression copies the record, so the page object returned by
            // GetInfoPageAsync is left unchanged.
            InfoPageFlashBuilder toSet = infoPage with { NetworkConfig = new NetworkConfiguration(DhcpModes.DynamicIp, null, null, null) };

            Trace.Info("Setting flash page to clear network config.");

            if (await InfoPage.SetInfoPageAsync(toSet, ignorePrinterErrors).ConfigureAwait(false))
            {
                Trace.Info("Successfully sent command to clear network config through flash page.");
                return true;
            }

            Trace.Warning("Failed to send command to clear network config through flash page");
            return false;
        }

        /// <summary>
        /// Returns null rather than throwing when the page cannot be read, so callers must check
        /// for null.
        /// </summary>
        public async Task<NetworkConfiguration> GetNetworkConfiguration(bool ignorePrinterErrors)
        {
            Trace.Verbose("Network Configuration requested. Requesting flash page.");
            var data = await InfoPage.GetInfoPageAsync(ignorePrinterErrors).ConfigureAwait(false);

            if (data is null)
            {
                Trace.Warning("Could not get info page to read network configuration.");
                return null;
            }

            Trace.Verbose($"Network Configuration retrieved from flash page. [Configuration: {data.NetworkConfig}]");
            return data.NetworkConfig;
        }

        /// <summary>
        /// Works like ClearNetworkConfigAsync, but places the given configuration in the copy
        /// exactly as passed.
        /// </summary>
        public async Task<bool> SetNetworkConfiguration(NetworkConfiguration configuration, bool ignorePrinterErrors)
        {
            InfoPageFlashBuilder infoPage = await InfoPage.GetInfoPageAsync(ignorePrinterErrors).ConfigureAwait(false);

            if (infoPage is null)
            {
                Trace.Warning("Could not get info page to set network configuration.");
                return false;
            }

            // Built before the write so that both the success log and the failure log show old and
            // new values.
            var logDetail = $" [New: {configuration}] [Old: {infoPage.NetworkConfig}]";

            InfoPageFlashBuilder toSet = infoPage with { NetworkConfig = configuration };

            Trace.Info("Setting Network Config through flash page." + logDetail);

            if (await InfoPage.SetInfoPageAsync(toSet, ignorePrinterErrors).ConfigureAwait(false))
            {
                Trace.Verbose("Flash Page set. Network Config saved." + logDetail);
                return true;
            }

            Trace.Warning("Failed to set the Network Config through flash page." + logDetail);
            return false;
        }

        /// <summary>
        /// Sends only octets 4 to 6 and returns the send task unawaited, with its bool result.
        /// </summary>
        private Task<bool> SetMacAddressAsync(MacAddress mac)
        {
            Trace.Info($"Setting Mac Address. [MAC: {mac}]");
            return Printer.SafeSendByteCommandAsync(Contract.SetMacAddressCommand(mac.Octet4, mac.Octet5, mac.Octet6));
        }
    }
}
