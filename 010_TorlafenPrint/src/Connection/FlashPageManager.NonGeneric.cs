/*
 * Keeps a cached copy of the printer's flash page and guards writes to it. Reads go through
 * TryGetLatestFlashPageAsync, which returns the cache unless it has been invalidated by a
 * successful write or by the connection going offline. Each fresh read is numbered one above the
 * cached ResponseId. A write needs a previous read and a block carrying the cached ResponseId. It
 * also needs a re-read showing the printer's page still equals the cache. The expected order is:
 * read, change the block with the Set methods, then call SetFlashPageValues.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Modules;
using Torlafen.Print.Printers;

namespace Torlafen.Print.Connection
{
	/// <summary>
	/// Encapsulates the logic behind all Flash Page Data for a given Torlafen Printer.
	/// </summary>
	internal class FlashPageManager
	{
		/// <summary>
		/// Takes both flash page delegates from the command set and subscribes to the connection's
		/// online-status changes so that the cache is dropped on disconnect.
		/// </summary>
		internal FlashPageManager(TorlafenPrinter printer, IFlashPageCommands command, ITrace trace)
		{
			Printer = printer ?? throw new ArgumentNullException(nameof(printer));
			Trace = trace;
			SendFlashPageData = command.SendFlashPageData;
			GetFlashPageData = command.GetFlashPageData;
			Printer.Connection.OnlineStatusChanged += Connection_OnlineStatusChanged;
		}

		/// <summary>
		/// Same as the other constructor, except the send and get delegates are supplied directly.
		/// </summary>
		internal FlashPageManager(TorlafenPrinter printer, Func<FlashPageDataBlock, IPrinterCommand> send,
								  Func<IPrinterCommand> get, ITrace trace)
		{
			Printer = printer ?? throw new ArgumentNullException(nameof(printer));
			SendFlashPageData = send;
			GetFlashPageData = get;
			Trace = trace;
			Printer.Connection.OnlineStatusChanged += Connection_OnlineStatusChanged;
		}

		private Func<FlashPageDataBlock, IPrinterCommand> SendFlashPageData { get; }
		private Func<IPrinterCommand> GetFlashPageData { get; }
		private TorlafenPrinter Printer { get; }
		private ITrace Trace { get; }
		/// <summary>
		/// Null until the first successful read. After that it is never cleared, so it stays
		/// available as a fallback even while invalidated.
		/// </summary>
		private FlashPageDataBlock CachedFlashPage { get; set; }
		/// <summary>
		/// When true, the next TryGetLatestFlashPageAsync call reads from the printer instead of
		/// returning the cache.
		/// </summary>
		private bool InvalidateCache { get; set; }

		/// <summary>
		/// Attempts to set the Flash Page Values of the printer.
		/// </summary>
		/// <param name="data">The values that should be set for the printer.</param>
		/// <returns>Whether or not the command successfully sent to the printer.</returns>
		public async Task<bool> SetFlashPageValues(FlashPageDataBlock data, bool ignorePrinterErrors)
		{
			if (CachedFlashPage == null)
				throw new InvalidOperationException("Cannot modify flash page data before reading from the printer.");

			// Only a block derived from the current cached read is accepted. For example, a block
			// with ResponseId 2 is rejected once the cache holds id 3.
			if (data.ResponseId != CachedFlashPage.ResponseId)
			{
				Trace.Warning($"Could not set flash page values, Response ID does not match. [Cached: {CachedFlashPage.ResponseId}] [Given: {data.ResponseId}]");
				return false;
			}

			Trace.Info($"Verifying cached data before setting values. [ToSet: {data}]");
			// Verification re-reads the page and replaces the cache. The ResponseId check above
			// has to run first, because the re-read advances the cached id.
			if (!await VerifyCachedDataAsync(ignorePrinterErrors).ConfigureAwait(false))
			{
				Trace.Warning($"Could not set flash page values, cache failed verification from printer. [ToSet: {data}]");
				return false;
			}

			// The cache is invalidated only when the send reports success, so the next read
			// fetches the values just written.
			if (await Printer.SendCommandAsync(SendFlashPageData(data)).ConfigureAwait(false))
			{
				// Tcp Printers seem to require a small delay before flashing the page gets cleared
				// in ucode
				if (Printer.Connection is TcpCalviTiaPI)
				{
					await Task.Delay(5000);
				}
				Trace.Info("Successfully set flash pages values. Invalidating cache.");
				InvalidateCache = true;
				return true;
			}

			Trace.Warning("Failed to set flash page values for unknown reason.");
			return false;
		}

		public async Task<FlashPageDataBlock> TryGetLatestFlashPageAsync(bool skipErrorCheck)
		{
			if (!InvalidateCache && CachedFlashPage != null)
			{
				Trace.Verbose($"Flash page requested. Serving from cache." +
					$" [Invalidate: {InvalidateCache}]" +
					$" [Cached: {CachedFlashPage}]");
				return CachedFlashPage;
			}

			Trace.Info($"New flash page was requested. [SkipErrorCheck: {skipErrorCheck}]");
			FlashPageDataBlock flashPage;

			// The flag only chooses which printer read method is used. Both calls get the next
			// ResponseId and the same read command.
			if (skipErrorCheck)
			{
				flashPage = await Printer.ForceFlashPageAsync(GetNextResponseId(), GetFlashPageData());
			}
			else
			{
				flashPage = await Printer.GetFlashPageAsync(GetNextResponseId(), GetFlashPageData());
			}

			// On a failed read, the old cache is returned and InvalidateCache stays as it was, so
			// the next call tries the printer again. The call throws only if nothing has ever been
			// read.
			if (flashPage == null)
			{
				if (CachedFlashPage == null)
					throw new PrinterException("Could not get a new flash page.");

				Trace.Warning("Could not get a new flash page. Using last cached value.");
				return CachedFlashPage;
			}

			CachedFlashPage = flashPage;
			InvalidateCache = false;
			return CachedFlashPage;
		}

		/// <summary>
		/// Going offline invalidates the cache. Coming back online changes nothing; the next read
		/// refreshes it.
		/// </summary>
		private void Connection_OnlineStatusChanged(object sender, bool e)
		{
			if (!e)
			{
				InvalidateCache = true;
			}
		}

		/// <summary>
		/// Returns 1 for the first read, otherwise the cached id plus 1. For example, a cache
		/// holding id 3 gives 4.
		/// </summary>
		private int GetNextResponseId()
		{
			if (CachedFlashPage == null)
			{
				return 1;
			}
			else return CachedFlashPage.ResponseId + 1;
		}

		/// <summary>
		/// Passes only if the forced re-read has a strictly higher ResponseId and equal contents. A
		/// fallback to the old cache keeps the same id and so fails. Any exception is logged and
		/// counted as failure.
		/// </summary>
		private async Task<bool> VerifyCachedDataAsync(bool ignorePrinterErrors)
		{
			var oldFlashPage = CachedFlashPage;

			try
			{
				InvalidateCache = true;

				var newFlashPage = await TryGetLatestFlashPageAsync(ignorePrinterErrors).ConfigureAwait(false);

				if (newFlashPage.ResponseId > oldFlashPage.ResponseId &&
					oldFlashPage.Equals(newFlashPage))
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
