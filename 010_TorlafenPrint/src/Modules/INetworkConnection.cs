/*
 * Network settings for a printer. The public interface works asynchronously and returns task
 * results. The contract reads MAC octets from a status and builds the command that sets them.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Utilities;
using System;
using System.Threading.Tasks;

namespace Torlafen.Print.Modules
{
    public interface INetworkConnection
    {
        MacAddress MacAddressValue { get; }
        Restricted<Func<MacAddress, Task<bool>>> MacAddressAsyncSetter { get; }

        Task<bool> ClearNetworkConfigAsync(bool ignorePrinterErrors = false);

        Task<NetworkConfiguration> GetNetworkConfiguration(bool ignorePrinterErrors = false);

        Task<bool> SetNetworkConfiguration(NetworkConfiguration configuration, bool ignorePrinterErrors = false);
    }

    public interface INetworkContract<TStatus,TCommand>
    {
        /// <summary>
        /// Only octets four to six are read and set here, each one byte from 0 to 255; the first
        /// three octets are not part of this contract.
        /// </summary>
        byte MacOctet4(TStatus status);
        byte MacOctet5(TStatus status);
        byte MacOctet6(TStatus status);
        TCommand SetMacAddressCommand(byte octet4, byte octet5, byte octet6);
    }
}
