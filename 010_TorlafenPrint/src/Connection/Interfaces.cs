/*
 * Small contracts for spooling a file by path, for a response that declares its expected length
 * and then takes the bytes read, and for devices that expose an arbitrary flash page.
 */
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

    public interface IHaveArbitraryFlashPage : Printers.IInteractDevice
    {
        IArbitraryFlashPage FlashPage { get; }
    }
}
