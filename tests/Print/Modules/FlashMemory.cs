/*
 * Keeps flash pages in a dictionary keyed by page number. A read returns a copy tagged with a new
 * response id, or null for an absent page, and a write stores a copy of the block's bytes. The
 * info page is read and written through the page number given at construction, and no page is ever
 * reported as cached.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Tests.Print.Modules
{
    /// <summary>
    /// Stand-in for the device's flash memory behind IArbitraryFlashPage (ArbitraryFlashPage itself reaches pages only over
    /// the concrete USB/TCP/PTNet connections): 256-byte pages, a new response id per read, writes kept as given.
    /// </summary>
    public sealed class FlashMemory : IArbitraryFlashPage
    {
        /// <summary>
        /// Pre-incremented on each successful read, so the first block gets id 1; reads of absent
        /// pages don't advance it.
        /// </summary>
        private int _responseId;

        public FlashMemory(byte infoPageId) => InfoPageId = infoPageId;

        public byte InfoPageId { get; }

        public Dictionary<byte, byte[]> Pages { get; } = new Dictionary<byte, byte[]>();

        public bool CanAccessFlashPage(byte pageNumber) => Pages.ContainsKey(pageNumber);

        public void ClearCache() { }

        public bool IsPageCached(byte pageNumber) => false;

        /// <summary>
        /// ToArray hands out a new array, so a caller that edits the block cannot change the stored
        /// page.
        /// </summary>
        public Task<FlashPageBlock> GetFlashPageAsync(byte pageNumber, bool skipErrorCheck = false) =>
            Task.FromResult(Pages.TryGetValue(pageNumber, out var bytes) ? new FlashPageBlock(++_responseId, bytes.ToArray()) : null);

        public async Task<InfoPageFlashBuilder> GetInfoPageAsync(bool skipErrorCheck = false)
        {
            var block = await GetFlashPageAsync(InfoPageId, skipErrorCheck);
            return block == null ? null : InfoPageFlashBuilder.ParseData(block);
        }

        public Task<bool> SetFlashPageAsync(byte pageNumber, FlashPageBlock flashPageData, bool skipErrorCheck = false)
        {
            // Any existing page is replaced, and the copy keeps later edits to the block out of
            // storage.
            Pages[pageNumber] = flashPageData.Bytes.ToArray();
            return Task.FromResult(true);
        }

        public Task<bool> SetInfoPageAsync(InfoPageFlashBuilder data, bool skipErrorCheck = false) =>
            SetFlashPageAsync(InfoPageId, data.ToFlashBlock(), skipErrorCheck);
    }
}
