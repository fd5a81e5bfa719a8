/*
 * Implements the flash page interface with no device behind it: no page is accessible or cached,
 * reads complete with null, writes complete with false, and clearing the cache does nothing. Every
 * task returned is already complete, so awaiting it never waits.
 */
using Torlafen.Print.PrinterDefinitions;
using System.Threading.Tasks;

namespace Torlafen.Print.Connection {
    public class StubFlashPage : IArbitraryFlashPage {
        public bool CanAccessFlashPage(byte pageNumber) => false;

        public void ClearCache() { }

        public Task<FlashPageBlock> GetFlashPageAsync(byte pageNumber, bool skipErrorCheck = false) =>
            Task.FromResult<FlashPageBlock>(null);

        public Task<InfoPageFlashBuilder> GetInfoPageAsync(bool skipErrorCheck = false) =>
            Task.FromResult<InfoPageFlashBuilder>(null);

        public bool IsPageCached(byte pageNumber) => false;

        public Task<bool> SetFlashPageAsync(byte pageNumber, FlashPageBlock flashPageData, bool skipErrorCheck = false) => Task.FromResult(false);

        public Task<bool> SetInfoPageAsync(InfoPageFlashBuilder data, bool skipErrorCheck = false) =>
            Task.FromResult(false);
    }
}
