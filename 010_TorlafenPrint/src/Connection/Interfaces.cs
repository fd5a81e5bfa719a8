using System.Threading.Tasks;
using Torlafen.Common.Functional;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Connection
{
    public interface ISendToSpooler
    {
        Task<bool> SpoolFileAsync(string path);
    }

    public interface IResponse
    {
        int ResponseLength { get; }
        void StoreData(byte[] bytesRead);
    }

    public interface IArbitraryFlashPage
    {
        bool CanAccessFlashPage(byte pageNumber);
        void ClearCache();
        Task<FlashPageBlock> GetFlashPageAsync(byte pageNumber, bool skipErrorCheck = false);
        Task<InfoPageFlashBuilder> GetInfoPageAsync(bool skipErrorCheck = false);
        bool IsPageCached(byte pageNumber);
        Task<bool> SetFlashPageAsync(byte pageNumber, FlashPageBlock flashPageData, bool skipErrorCheck = false);
        Task<bool> SetInfoPageAsync(InfoPageFlashBuilder data, bool skipErrorCheck = false);
    }

    public interface IHaveArbitraryFlashPage : Printers.IInteractDevice
    {
        IArbitraryFlashPage FlashPage { get; }
    }
}
