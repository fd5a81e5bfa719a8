/*
 * Declares an asynchronous send of a typed command, yielding a boolean.
 */
using System.Threading.Tasks;

namespace Torlafen.Print.Printers
{
    public interface ISendByteCommand<TByteCommand>
    {
        Task<bool> SendByteCommandAsync(TByteCommand command);
    }
}
