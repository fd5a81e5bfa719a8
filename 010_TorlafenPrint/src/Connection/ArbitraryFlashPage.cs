using Torlafen.Common;
using Torlafen.Common.Async;
using Torlafen.Common.Functional;
using Torlafen.Common.Logging;
using Torlafen.Print.Cache;
using Torlafen.Print.Connections;
using Torlafen.Print.Connections.PTNet;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Printers;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

namespace Torlafen.Print.Connection
{
	/// <summary>
	/// Interface of an AbritraryFlashPage
	/// </summary>
	public interface IArbitraryFlashPage
	{
		/// <summary>
		/// Returns whether or not a Flash Page can be accessed with the current printer state.
		/// </summary>
		/// <param name="pageNumber">The page number to check.</param>
		/// <returns>True if the page can be accessed. False otherwise.</returns>
		bool CanAccessFlashPage(byte pageNumber);

		/// <summary>
		/// Clears all flash page caches.
		/// </summary>
		void ClearCache();

		/// <summary>
		/// Gets the flash page with the given page number.
		/// </summary>
		/// <param name="pageNumber">Page number of the flash block data.</param>
		/// <param name="skipErrorCheck">If existing printer errors should be ignored.</param>
		/// <returns>The block contents.</returns>
		Task<FlashPageBlock> GetFlashPageAsync(byte pageNumber, bool skipErrorCheck = false);

		/// <summary>
		/// Returns a representation of the info page with raw flash blocks.
		/// </summary>
		/// <param name="skipErrorCheck">If existing printer errors should be ignored.</param>
		/// <returns>An <see cref="InfoPageFlashBuilder"/>> representing the Info Page.</returns>
		Task<InfoPageFlashBuilder?> GetInfoPageAsync(bool skipErrorCheck = false);

		/// <summary>
		/// Returns if the specified page is currently stored in the cache.
		/// </summary>
		bool IsPageCached(byte pageNumber);

		/// <summary>
		/// Sets the flash page with given page number.
		/// </summary>
		/// <param name="pageNumber">Page number of the flash block to set.</param>
		/// <param name="flashPageData">The data to set that block with.</param>
		/// <param name="skipErrorCheck">If existing printer errors should be ignored.</param>
		Task<bool> SetFlashPageAsync(byte pageNumber, FlashPageBlock flashPageData, bool skipErrorCheck = false);

		/// <summary>
		/// Sets the info page with the given data.
		/// </summary>
		/// <param name="data">The data of the info page to set.</param>
		/// <param name="skipErrorCheck">If existing printer errors should be ignored.</param>
		/// <returns>If the info page was set successfully.</returns>
		Task<bool> SetInfoPageAsync(InfoPageFlashBuilder data, bool skipErrorCheck = false);
	}
	/// <summary>
	/// Retreives flash pages from passive connections and easy-to-parse flash pages from active connections (the info page).
	/// Implements caching strategy and cache invalidation.
	/// </summary>
	public class ArbitraryFlashPage<TStatus, TCommand> : IArbitraryFlashPage
		where TStatus : struct
		where TCommand : IPrinterCommand
	{
		private System.Collections.Generic.Dictionary<byte, ValidatedObject<FlashPageBlock>> FlashPageCache { get; } = new Dictionary<byte, ValidatedObject<FlashPageBlock>>();
		private System.Collections.Generic.Dictionary<byte, int> ResponseCounter { get; } = new Dictionary<byte, int>();
		private System.Collections.Generic.Dictionary<byte, TaskReentranceManager<bool>> UpdateFlashReentranceManagers { get; } = new Dictionary<byte, TaskReentranceManager<bool>>();
		private System.Collections.Generic.Dictionary<byte, TaskReentranceManager<bool>> UpdateFlashSkipCheckReentranceManagers { get; } = new Dictionary<byte, TaskReentranceManager<bool>>();

		/// <summary>
		/// Creates a new flash page class.
		/// </summary>
		/// <param name="printer">The printer to query in/out.</param>
		/// <param name="errors">Errors of the printer that gates flash page sending.</param>
		/// <param name="contract">The flash page contract for the printer model.</param>
		/// <param name="infoPageId">The info page ID for the printer model.</param>
		/// <param name="trace">Where to send trace messages.</param>
		public ArbitraryFlashPage(IManagedInterface<TStatus, TCommand> printer, IDeviceErrors errors, IFlashPageContract<TCommand> contract, byte infoPageId, ITrace trace)
		{
			Printer = printer;
			Errors = errors;
			Contract = contract;
			InfoPageId = infoPageId;
			Trace = trace;
			printer.OnlineStatusChanged += Printer_OnlineStatusChanged;
		}

		/// <summary>
		/// The set of commands used to interact with this printer's flash memory.
		/// </summary>
		public IFlashPageContract<TCommand> Contract { get; }

		/// <summary>
		/// Any errors reported by the printer. An arbitrary flash page should not be served if there are any errors present
		/// in this property.
		/// </summary>
		public IDeviceErrors Errors { get; }

		/// <summary>
		/// The ID of the info page that contains all writeable memory areas of the printer.
		/// </summary>
		public byte InfoPageId { get; }

		/// <summary>
		/// Printer to query.
		/// </summary>
		public IManagedInterface<TStatus, TCommand> Printer { get; }

		/// <summary>
		/// Where to send trace messages.
		/// </summary>
		public ITrace Trace { get; }

		/// <summary>
		/// Returns whether or not a Flash Page can be accessed with the current printer state.
		/// </summary>
		/// <param name="pageNumber">The page number to check.</param>
		/// <returns>True if the page can be accessed. False otherwise.</returns>
		public bool CanAccessFlashPage(byte pageNumber)
		{
			var flashPageImplemented = Printer.Connection switch
			{
				TcpCalviTiaPI tcp => tcp.CheckFlashImplemented(pageNumber),
				_ => true
			};
			return flashPageImplemented && Printer.CanSendCommands && !Errors.HasFirmwareErrors();
		}

		/// <summary>
		/// Clears all flash page caches.
		/// </summary>
		public void ClearCache()
		{
			FlashPageCache.Clear();
		}

		/// <summary>
		/// Gets the flash page with the given page number.
		/// </summary>
		/// <param name="pageNumber">Page number of the flash block data.</param>
		/// <param name="skipErrorCheck">If existing printer errors should be ignored.</param>
		/// <returns>The block contents.</returns>
		public async Task<FlashPageBlock> GetFlashPageAsync(byte pageNumber, bool skipErrorCheck)
		{
			var cachedPage = GetCachedPage(pageNumber);
			if (cachedPage != null && cachedPage.IsValid)
			{
				Trace.Verbose($"Found flash page in cache. [PageNumber: {pageNumber}]");
				return FlashPageCache[pageNumber].Value;
			}

			Trace.Verbose($"Failed to find flash page in cache. Updating. [PageNumber: {pageNumber}]");
			var updateSuccessful = await UpdateFlashPageCache(pageNumber, skipErrorCheck).ConfigureAwait(false);
			if (updateSuccessful)
			{
				Trace.Verbose($"Successfully updated flash page in cache. Returning newly cached value. [PageNumber: {pageNumber}]");
				return FlashPageCache[pageNumber].Value;
			}

			Trace.Warning($"Could not update flash page in cache. [PageNumber: {pageNumber}]");
			throw new PrinterException($"Could not update flash page and no cached object exists. [PageNumber: {pageNumber}]");
		}

		/// <summary>
		/// Returns a representation of the info page with raw flash blocks.
		/// </summary>
		/// <param name="skipErrorCheck">If existing printer errors should be ignored.</param>
		/// <returns>An <see cref="InfoPageFlashBuilder"/>> representing the Info Page.</returns>
		public async Task<InfoPageFlashBuilder?> GetInfoPageAsync(bool skipErrorCheck = false)
		{
			var flashBlock = await GetFlashPageAsync(InfoPageId, skipErrorCheck).ConfigureAwait(false);
			return flashBlock == null ? null : InfoPageFlashBuilder.ParseData(flashBlock);
		}

		/// <summary>
		/// Returns if the specified page is currently stored in the cache.
		/// </summary>
		/// <param name="pageNumber">Page number of desired flash page.</param>
		/// <returns>If the page is currently cached.</returns>
		public bool IsPageCached(byte pageNumber) => FlashPageCache.ContainsKey(pageNumber) && FlashPageCache[pageNumber].IsValid;

		/// <summary>
		/// Sets the flash page with given page number.
		/// </summary>
		/// <param name="pageNumber">Page number of the flash block to set.</param>
		/// <param name="flashPageData">The data to set that block with.</param>
		/// <param name="skipErrorCheck">If existing printer errors should be ignored.</param>
		/// <returns>If the info page was set successfully.</returns>
		public async Task<bool> SetFlashPageAsync(byte pageNumber, FlashPageBlock flashPageData, bool skipErrorCheck = false)
		{
			var currentCache = GetCachedPage(pageNumber);
			if (currentCache == null) return false;

			var previousFlashPage = currentCache.Value;
			if (flashPageData.ResponseId != previousFlashPage.ResponseId)
			{
				Trace.Warning(
					$"Cannot set flash page value. Response ID does not match." +
					$" [Cached: {previousFlashPage.ResponseId}]" +
					$" [Given: {flashPageData.ResponseId}]");
				return false;
			}

			var cacheUpdated = await UpdateFlashPageCache(pageNumber, skipErrorCheck).ConfigureAwait(false);
			if (!cacheUpdated)
			{
				Trace.Info("Failed to update flash page cache for verification");
				return false;
			}

			var newFlashPage = GetCachedPage(pageNumber)?.Value;
			if (newFlashPage == null) return false;

			var flashVerified = newFlashPage.ResponseId > previousFlashPage.ResponseId && newFlashPage.Bytes.SequenceEqual(previousFlashPage.Bytes);
			if (!flashVerified)
			{
				Trace.Warning("Cached flash page failed verification during set. Aborting.");
				return false;
			}

			if (!await Printer.SafeSendByteCommandAsync(Contract.SendFlashPageData(pageNumber, new ByteSequence(flashPageData.Bytes))).ConfigureAwait(false))
			{
				Trace.Warning("Failed to send flash page set command.");
				return false;
			}
			if (Printer.Connection is TcpCalviTiaPI)
			{
				// This wait is necessary prior to updating the info page cache for successful verification
				Trace.Info("Waiting 5 seconds after sending flash page for TCP Printer info page refresh");
				await Task.Delay(5000).ConfigureAwait(false);
			}
			Trace.Info($"Successfully set flash page, invalidating cache. [PageNumber: {pageNumber}]");
			var cacheObject = GetCachedPage(pageNumber);
			cacheObject?.Invalidate();
			return true;
		}

		/// <summary>
		/// Sets the info page with the given data.
		/// </summary>
		/// <param name="data">The data of the info page to set.</param>
		/// <param name="skipErrorCheck">If existing printer errors should be ignored.</param>
		/// <returns>If the info page was set successfully.</returns>
		public Task<bool> SetInfoPageAsync(InfoPageFlashBuilder data, bool skipErrorCheck = false)
		{
			Trace.Info($"Setting Flash Page through info page. [PageNumber: {InfoPageId}]");
			return SetFlashPageAsync(InfoPageId, data.ToFlashBlock(), skipErrorCheck);
		}

		/// <summary>
		/// Returns the cached page with the given page number.
		/// </summary>
		/// <param name="pageNumber">The page number to retrieve.</param>
		/// <returns>The cached flash page of the given number or null.</returns>
		private ValidatedObject<FlashPageBlock>? GetCachedPage(byte pageNumber)
		{
			if (FlashPageCache.ContainsKey(pageNumber))
			{
				return FlashPageCache[pageNumber];
			}

			return null;
		}
		/// <summary>
		/// Forwards this request to the USB socket to get a flash page. 
		/// </summary>
		/// <param name="pageNumber">The flash page to get.</param>
		/// <param name="skipErrorCheck">If generic errors should be ignored.</param>
		/// <param name="connection">The USB connection that is entered as copy.</param>
		private async Task<byte[]?> GetUsbFlashPageAsync(byte pageNumber, bool skipErrorCheck, UsbCalviTiapi connection)
		{
			try
			{
				if (!skipErrorCheck && Errors.HasFirmwareErrors())
				{
					Trace.Warning($"Cannot request Flash Page data while printer is reporting errors. [Errors: {Errors.GetAggregateErrors<PrinterError>().Select(e => e.ToString()).AggregateString()}]");
					return null;
				}
				if (!Printer.CanSendCommands)
				{
					Trace.Warning("Printer is unavailable. Cannot request Flash Page data.");
					return null;
				}


				Trace.Info($"Serving flash page from USB connection. [Connection: {connection}]");

				var response = new ByteResponse(270);
				var result = await connection.SendCommandWithResponseAsync(Contract.GetFlashPageData(pageNumber), response, 100).ConfigureAwait(false);
				return result.Fold(
					igonred =>
					{
						Trace.Warning($"Could not get flash page from USB request. [Connection: {connection}]");
						return null;
					},
					() =>
					{
						Trace.Info($"Successfully received flash page from USB connection. [PageNumber: {pageNumber}] [Connection: {connection}]");
						return response.Bytes;
					});

			}
			catch (Exception e)
			{
				Trace.Warning(ExceptionMessage.Handled(e, "Exception encountered serving flash page from USB connection"));
				return null;
			}
		}
		/// <summary>
		/// Actually updates the flash page cache for a page number.
		/// </summary>
		/// <param name="pageNumber">Page number to update</param>
		/// <param name="skipErrorCheck">If generic errors should be ignored.</param>
		private async Task<bool> NonReentrantUpdateCache(byte pageNumber, bool skipErrorCheck)
		{
			if (!ResponseCounter.ContainsKey(pageNumber))
			{
				ResponseCounter[pageNumber] = 1;
			}

			var responseId = ResponseCounter[pageNumber];
			++ResponseCounter[pageNumber];

			var maybeFlashPage = Printer.Connection switch
			{
				UsbCalviTiapi usb => await GetUsbFlashPageBlockAsync(usb).ConfigureAwait(false),
				PtNetApi ptNet => await GetNewFlashPageAsync(ptNet).ConfigureAwait(false),
				TcpCalviTiaPI tcp => await GetTcpFlashPageAsync(tcp).ConfigureAwait(false),
				_ => throw new InvalidOperationException("Cannot get an arbitrary flash page from unrecognized connection")
			};
			return maybeFlashPage.Fold(
				flashPageResponse =>
				{
					FlashPageCache[pageNumber] = new ValidatedObject<FlashPageBlock>(flashPageResponse);
					return true;
				},
				() =>
				{
					FlashPageCache.Remove(pageNumber);
					return false;
				});

			async Task<Maybe<FlashPageBlock>> GetUsbFlashPageBlockAsync(UsbCalviTiapi usb)
			{
				var bytes = await GetUsbFlashPageAsync(pageNumber, skipErrorCheck, usb).ConfigureAwait(false);
				return FlashPageBlock.Parse(bytes, responseId);
			}

			async Task<Maybe<FlashPageBlock>> GetNewFlashPageAsync(PtNetApi ptNet)
			{
				var result = await ptNet.GetNewFlashPageAsync(p => Contract.GetFlashPageData(p), pageNumber).ConfigureAwait(false);
				return result.Fold(
					_ => Maybe<FlashPageBlock>.No,
					bytes =>
					{
						var newBytes = bytes.Skip(4).ToArray();
						return FlashPageBlock.Parse(newBytes, responseId);
					});
			}

			async Task<Maybe<FlashPageBlock>> GetTcpFlashPageAsync(TcpCalviTiaPI tcp)
			{
				if (tcp.CheckFlashImplemented(pageNumber))
				{
					return (await tcp.TryGetFlashPageAsync(pageNumber, responseId).ConfigureAwait(false)).Bind(page => page.ToFlashBlock());
				}
				if (pageNumber == InfoPageId)
				{
					var maybeInfoPage = await tcp.TryGetInfoPageAsync().ConfigureAwait(false);
					return maybeInfoPage.Map(page => InfoPageFlashBuilder.ParseTcpInfoPage(page, responseId).ToFlashBlock()).Match(some => Maybe<FlashPageBlock>.Yes(some), issues => Maybe<FlashPageBlock>.No);
				}
				throw new InvalidOperationException("Cannot get an arbitrary flash page from a version 0 TCP Printer");
			}
		}

		/// <summary>
		/// Invalidates the cache for all pages when the printer goes offline.
		/// </summary>
		private void Printer_OnlineStatusChanged(object? sender, bool isOnline)
		{
			if (!isOnline)
			{
				// Invalidate cache when the printer goes offline.
				Trace.Info("Printer went offline. Invalidating all caches.");
				foreach (var flashPageCache in FlashPageCache.Values)
				{
					flashPageCache.Invalidate();
				}
			}
		}

		/// <summary>
		/// Updates the flash page cache for a page number.
		/// </summary>
		/// <param name="pageNumber">Page number to update</param>
		/// <param name="skipErrorCheck">If generic errors should be ignored.</param>
		private Task<bool> UpdateFlashPageCache(byte pageNumber, bool skipErrorCheck)
		{
			var managers = skipErrorCheck ? UpdateFlashSkipCheckReentranceManagers : UpdateFlashReentranceManagers;
			if (!managers.ContainsKey(pageNumber))
			{
				var reentranceManager = new TaskReentranceManager<bool>(() => NonReentrantUpdateCache(pageNumber, skipErrorCheck), Trace, $"Update Flash Page {pageNumber} Cache");
				managers.Add(pageNumber, reentranceManager);
			}
			var taskReentranceManager = managers[pageNumber];
			return taskReentranceManager.ScheduleTask();
		}
	}
}
