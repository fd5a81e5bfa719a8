using Torlafen.Common.CompilerConstants;
using Torlafen.Common.Extensions;
using Torlafen.Common.Logging;
using Torlafen.Print.Ini;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Torlafen.Print.Connection
{
    /// <summary>
    /// Helper class to manager serial flash page pages. Handles details related to the firmware saying for example that a printer may not be back online after setting the flash page, but that
    /// the data is approved to fail verification serial pages invalidate cache after a set to ensure proper behavior since a context switch to a different flash context may result.
    /// This is a problem very specific to serial pages since the same data can be veiwed in different mediums and be inconsistent, to solve this issue serial is kept from dealing with the rest of the printer.
    /// </summary>
    public class SerialFlashManager<TStatus, TCommand> : ISerialFlashPage
        where TStatus : struct
        where TCommand : IPrinterCommand
    {
        /// <param name="printer"> Printer that supports ISerialFlashPage feature. </param>
        /// <param name="serialPage"> Serial page that this manager is responsible for keeping track. </param>
        public SerialFlashManager(ManagedStatusConnection<TStatus, TCommand> printer, byte serialPage, IFlashPageContract<TCommand> contract, ITrace trace, IDeviceErrors deviceErrors)
        {
            Printer = printer;
            SerialPageNumber = serialPage;
            Contract = contract;
            Trace = trace;
            Printer.OnlineStatusChanged += Connection_OnlineStatusChanged;
            DeviceErrors = deviceErrors;
        }

        /// <summary>
        /// Contract to obtain commands for flashing the printer.
        /// </summary>
        public IFlashPageContract<TCommand> Contract { get; }

        /// <summary>
        /// Gets manager to determine whether or not the printer has error state after setting its state.
        /// </summary>
        public IDeviceErrors DeviceErrors { get; }

        /// <summary> Printer that supports ISerialFlashPage feature. </summary>
        public ManagedStatusConnection<TStatus, TCommand> Printer { get; }

        /// <summary> Serial page that this manager is responsible for keeping track. </summary>
        public byte SerialPageNumber { get; }

        /// <summary>
        /// Trace for logging.
        /// </summary>
        public ITrace Trace { get; }

        private SerialFlashPageBlock CachedFlashPage { get; set; }

        private bool InvalidateCache { get; set; }

        /// <summary>
        /// Set the values in the current flash page using the specified data block.
        /// </summary>
        /// <returns>True if the data was sucessfully set and verified from the cache.</returns>
        public async Task<bool> SetFlashPageValues(SerialFlashPageBlock data, bool ignorePrinterErrors)
        {
            //Check cached data and validate our data operation can go through.
            if (CachedFlashPage == null) throw new InvalidOperationException("Cannot modify flash page data before reading from the printer.");
            if (data.ResponseId != CachedFlashPage.ResponseId)
            {
                Trace.Warning($"Could not set flash page values, Response ID does not match. [Cached: {CachedFlashPage.ResponseId}] [Given: {data.ResponseId}]");
                return false;
            }

            //Verify that the current cached data is up-to-date with the printer's latest flash bank.
            Trace.Info($"Verifying cached data before setting values. [ToSet: {data}]");
            if (!await VerifyCachedDataAsync(ignorePrinterErrors).ConfigureAwait(false))
            {
                Trace.Warning($"Could not set flash page values, cache failed verification from printer. [ToSet: {data}]");
                return false;
            }

            var status = await Printer.SendByteCommandAsync(Contract.SendFlashPageData(SerialPageNumber, data.ToBytes())).ConfigureAwait(false);

            if(status)
            {
                if(Printer.Connection is TcpCalviTiaPI)
                {
                    //delay 5sec for tcp printers or the card status page beyond peels might fail.
                    await Task.Delay(5000).ConfigureAwait(false);
                }
                //does not guarantee actual success.
                Trace.Info($"Successfully set flash pages values. Invalidating cache.");
                InvalidateCache = true;
                return true;
            }

            //If we could not set the data on the printer, return false.
            Trace.Warning($"Failed to set flash page values for unknown reason.");
            return false;
        }

        /// <summary> Get the latest flash page using an arbitrary method async, if possible. </summary>
        public async Task<SerialFlashPageBlock> TryGetLatestFlashPageAsync(bool skipErrorCheck)
        {
            if (!InvalidateCache && CachedFlashPage != null)
            {
                Trace.Verbose("Flash page requested. Serving from cache." +
                          $" [Invalidate: {InvalidateCache}]" +
                          $" [Cached: {CachedFlashPage}]");
                return CachedFlashPage;
            }

            Trace.Info($"New flash page was requested. [SkipErrorCheck: {skipErrorCheck}]");
            var flashPage = await GetFlashPageAsync(GetNextResponseId(), skipErrorCheck).ConfigureAwait(false);
            
            if (flashPage == null)
            {
                if (CachedFlashPage == null) throw new PrinterException("Could not get a new flash page.");
                Trace.Warning("Could not get a new flash page. Using last cached value.");
                return CachedFlashPage;
            }
            CachedFlashPage = flashPage;
            InvalidateCache = false;
            return CachedFlashPage;
        }

        private void Connection_OnlineStatusChanged(object sender, bool e)
        {
            //if we go offline we need to perform verify our cache before setting data again.
            if (!e)
            {
                InvalidateCache = true;
            }
        }

        private Task<SerialFlashPageBlock> GetFlashPageAsync(int responseId, bool skipErrorCheck)
        {
            switch (Printer.Connection)
            {
                case TcpCalviTiaPI tcp:
                    return GetTcpFlashPage(tcp, responseId);
                case UsbCalviTiapi _:
                case Connections.PTNet.PtNetApi _:
                    return GetFromArbitraryFlashPage(responseId, skipErrorCheck);
            }
            throw new ArgumentOutOfRangeException($"Connection type is not supported for serial flash page. [Connection: {Printer.Connection}]");
        }

        private async Task<SerialFlashPageBlock> GetFromArbitraryFlashPage(int responseId, bool skipErrorCheck)
        {
            var flashApi = new ArbitraryFlashPage<TStatus, TCommand>(Printer, DeviceErrors, Contract, Trace);
            var flashBytes = await flashApi
                .GetFlashPageAsync(SerialPageNumber, skipErrorCheck)
                .ConfigureAwait(false);
            if (flashBytes == null) return null;
            return SerialFlashPageBlock.ParseData(flashBytes.Skip(12).Take(256).ToArray(), responseId);
        }

        private int GetNextResponseId()
        {
            if (CachedFlashPage == null) return 1;
            return CachedFlashPage.ResponseId + 1;
        }

        private async Task<SerialFlashPageBlock> GetTcpFlashPage(TcpCalviTiaPI tcp, int responseId)
        {
            try
            {
                Trace.Info($"Serving flash page from TCP connection. [Connection: {tcp}]");

                var infoPage = await tcp.TryGetInfoPageAsync(default).ConfigureAwait(false);
                if (infoPage == null)
                {
                    throw new PrinterException($"Could not get info page from printer. Possibly offline. [Connection: {tcp}]");
                }

                return SerialFlashPageBlock.ParseTcpInfoPage(infoPage, responseId);
            }
            catch (Exception e)
            {
                Trace.Warning(ExceptionMessage.Handled(e, "Exception encountered serving flash page from TCP connection"));
                return null;
            }
        }

        private async Task<bool> VerifyCachedDataAsync(bool ignorePrinterErrors)
        {
            var oldFlashPage = CachedFlashPage;
            try
            {
                InvalidateCache = true;
                var newFlashPage = await TryGetLatestFlashPageAsync(ignorePrinterErrors).ConfigureAwait(false);

                //our new flash page must be new, and it must produce the same bytes to verify the cache.
                if (newFlashPage.ResponseId > oldFlashPage.ResponseId && oldFlashPage.Equals(newFlashPage))
                {
                    Trace.Verbose($"Cached Flash Page passed verification." +
                                     $" [OldCache: {oldFlashPage}]" +
                                     $" [NewCache: {newFlashPage}]");
                    return true;
                }

                Trace.Warning($"Cached Flash Page failed verification." +
                              $" [OldCache: {oldFlashPage}]" +
                              $" [NewCache: {newFlashPage}]");
                return false;
            }
            catch (PrinterException e)
            {
                Trace.Error(ExceptionMessage.Handled(e, "Printer Exception encountered verifying flash data."));
                return false;
            }
            catch (Exception e)
            {
                Trace.Error(ExceptionMessage.Handled(e, "Unexpected Exception encountered verifying flash data."));
                return false;
            }
        }
    }
}
