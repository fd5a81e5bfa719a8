/*
 * Sends an already formatted file straight to a Windows print queue through WinSpool as a raw job,
 * logs whether it succeeded and returns WinSpool's boolean result.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Utilities;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;

namespace Torlafen.Print.Connection {
  public class SpoolerFileSender : ISendToSpooler {
    public SpoolerFileSender(string printerName, ITrace trace) {
      this.PrinterName = printerName;
      this.Trace = trace;
    }
    private string PrinterName { get; }
    private ITrace Trace { get; }
    [SuppressMessage( "Microsoft.Reliability", "CA2000:Dispose objects before losing scope" )]
    public async Task<bool> SpoolFileAsync( string path ) {
      // The bare file name, without its directory, becomes the document name shown in the spooler
      // queue.
      string documentNameInSpooler = Path.GetFileName( path );

      this.Trace.Info( $"SendRawFileToSpooler: {PrinterName}, {path}, {documentNameInSpooler}" );
      // The blocking spooler call runs on the thread pool, so the caller's thread is not held
      // while the file transfers.
      bool result = await Task.Run( () => WinSpool.SendRawFileToPrintQueue( PrinterName, path, documentNameInSpooler ) ).ConfigureAwait( false );
      if ( result )
        this.Trace.Info( "File sent successfully" );
      else
        this.Trace.Error( "SendRawFileToSpooler failed to send" );
      return result;
    }
    /// <summary>
    /// Copies the stream from its current position to its end into a new array; the input stream is
    /// left open.
    /// </summary>
    static byte[] StreamToByteArray( Stream inputStream ) {
      using ( var ms = new MemoryStream() ) {
        inputStream.CopyTo( ms );
        return ms.ToArray();
      }
    }
  }
}
