/*
 * Keeps one cached copy of the printer's flash page and guards writes to it. Reads go through
 * TryGetLatestFlashPageAsync, which serves the cache until a flag marks it stale, then fetches a
 * fresh page tagged with the next response ID. The flag is set by a successful write, by the
 * printer going offline, or by verification before a write. A write needs an earlier read: the
 * caller's block must carry the cached response ID, and the cache is re-read and compared before
 * any bytes are sent. After a successful write the cache is marked stale, so the next read fetches
 * what the printer now holds.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Modules;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Connection
{
    public class FlashPageManager<TStatus, TCommand> : CachedStateModule<TStatus, TCommand>
        where TStatus : struct
        where TCommand : IPrinterCommand
    {
        public FlashPageManager(CachedStatePrinter<TStatus, TCommand> printer, IFlashPageContract<TCommand> contract, ITrace trace)
            : base(printer, trace)
        {
            Contract = contract;
            // Going offline marks the cache stale, and coming back online does not clear the flag,
            // so the first read after reconnecting asks the printer.
            Printer.OnlineStatusChanged += Connection_OnlineStatusChanged;
        }

        public IFlashPageContract<TCommand> Contract { get; }

        private FlashPageDataBlock CachedFlashPage { get; set; }

        /// <summary>
        /// When true, the next read must ask the printer even if CachedFlashPage holds a value. It
        /// starts false, but a null cache still forces a fetch.
        /// </summary>
        private bool InvalidateCache { get; set; }

        public async Task<bool> SetFlashPageValues(FlashPageDataBlock data, bool ignorePrinterErrors)
        {
            if (CachedFlashPage == null) throw new InvalidOperationException("Cannot modify flash page data before reading from the printer.");

            // The response ID acts as a version stamp. Data read under ID 4 is rejected once the
            // cache has moved on to ID 5, so edits based on an older read are not written.
            if (data.ResponseId != CachedFlashPage.ResponseId)
            {
                Trace.Warning($"Could not set flash page values, Response ID does not match. [Cached: {CachedFlashPage.ResponseId}] [Given: {data.ResponseId}]");
                return false;
            }

            Trace.Info($"Verifying cached data before setting values. [ToSet: {data}]");
            // Verification re-reads and replaces CachedFlashPage. When it passes, the cache holds
            // a newer page, with an ID one higher, whose content equals the old one.
            var isCachedFlashPageValid = await VerifyCachedDataAsync(ignorePrinterErrors).ConfigureAwait(false);
            if (isCachedFlashPageValid == false)
            {
                Trace.Warning($"Could not set flash page values, cache failed verification from printer. [ToSet: {data}]");
                return false;
            }

            var hasSetValues = await Printer.SendByteCommandAsync(Contract.SendFlashPageData(data)).ConfigureAwait(false);
            if (hasSetValues)
            {
                // Wait for print pens to reconnect so that cartridge states don't get messed up.
                if(Printer.Connection is TcpCalviTiaPI)
                {
                    await Task.Delay(5000);
                }

                Trace.Info($"Successfully set flash pages values. Invalidating cache.");
                // The cache is only marked stale here rather than filled with the sent data, so
                // later reads show what the printer reports back.
                InvalidateCache = true;
                return true;
            }

            Trace.Warning("Failed to set flash page values for unknown reason.");
            return false;
        }

        public async Task<FlashPageDataBlock> TryGetLatestFlashPageAsync(bool skipErrorCheck)
        {
            if (InvalidateCache == false && CachedFlashPage != null)
            {
                Trace.Verbose("Flash page requested. Serving from cache."
                          + $" [Invalidate: {InvalidateCache}]"
                          + $" [Cached: {CachedFlashPage}]");
                return CachedFlashPage;
            }

            Trace.Info($"New flash page was requested. [SkipErrorCheck: {skipErrorCheck}]");

            // Fetch the latest flash page from the printer.
            var flashPage = skipErrorCheck
                                ? await Printer.ForceFlashPageAsync(GetNextResponseId(), Contract.GetFlashPageData())
                                : await Printer.GetFlashPageAsync(GetNextResponseId(), Contract.GetFlashPageData());

            // A null result with no earlier page is an error. Otherwise the previous page is
            // returned and InvalidateCache stays as it was, so a stale cache makes the next call
            // try the printer again.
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
            if (e == false)
            {
                InvalidateCache = true;
            }
        }

        private int GetNextResponseId()
        {
            // IDs count up from the cached page: with nothing cached this gives 1, and with cached
            // ID 7 it gives 8. A failed fetch leaves the cache unchanged, so the next attempt
            // reuses the same ID.
            return CachedFlashPage == null ? 1 : CachedFlashPage.ResponseId + 1;
        }

        private async Task<bool> VerifyCachedDataAsync(bool ignorePrinterErrors)
        {
            // Kept because the fetch below overwrites CachedFlashPage.
            var oldFlashPage = CachedFlashPage;
            try
            {
                // Fetch a new flash page
                InvalidateCache = true;
                var newFlashPage = await TryGetLatestFlashPageAsync(ignorePrinterErrors).ConfigureAwait(false);

                // Check if the flash page has changed
                var updated = newFlashPage.ResponseId > oldFlashPage.ResponseId;
                var matches = oldFlashPage.Equals(newFlashPage);

                // Both must hold. If the fetch failed, TryGetLatestFlashPageAsync falls back to
                // the same cached object, so the ID is unchanged and updated is false. The content
                // must also equal the old page, as FlashPageDataBlock.Equals judges it.
                if (updated && matches)
                {
                    Trace.Verbose("Cached Flash Page passed verification."
                              + $" [OldCache: {oldFlashPage}]"
                              + $" [NewCache: {newFlashPage}]");
                    return true;
                }

                Trace.Warning("Cached Flash Page failed verification."
                            + $" [OldCache: {oldFlashPage}]"
                            + $" [NewCache: {newFlashPage}]");
                return false;
            }
            catch (PrinterException e)
            {
                // Exceptions from the fetch become a false result, so SetFlashPageValues reports
                // failure instead of throwing. InvalidateCache stays true, so the next read asks
                // the printer again.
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
