/*
 * Gives an awaitable flush by running the synchronous Stream.Flush on a thread-pool thread;
 * UsbFileStream awaits it after each write.
 */
using System.IO;
using System.Threading.Tasks;

namespace Torlafen.Print.Connection {
internal static class StreamExtensions {
  internal static async Task MyFlushAsync(this Stream stream) => await Task.Run(() => stream.Flush()).ConfigureAwait(false);
}
}
