/*
 * Wraps a read/write FileStream opened on a connected USB device handle. CreateDeviceStream
 * resolves the device path and opens the handle, returning null when the device or path is
 * missing; callers then read and write through the instance and dispose it. Read failures throw
 * ConnectionErrorException. Write failures are logged and returned as false. An IOException while
 * closing is logged as a warning.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Utilities;
using System;
using System.IO;
using System.Threading.Tasks;
namespace Torlafen.Print.Connection {
  internal class UsbFileStream : IDisposable {
    /// <summary>
    /// Private, so every instance comes from CreateDeviceStream.
    /// </summary>
    private UsbFileStream(FileStream stream, ITrace trace) {
      DeviceStream = stream ?? throw new ArgumentNullException(nameof(stream));
      Trace = trace ?? throw new ArgumentNullException(nameof(trace));
    }
    private FileStream DeviceStream { get; }
    private ITrace Trace { get; }
    public void Dispose() {
      try {
        if (DeviceStream == null) {
          return;
        }
        DeviceStream.Close();
        DeviceStream.Dispose();
      } catch (IOException e) {
        Trace.Warning($"Encountered IOException while disposing UsbStream. Printer is likely offline. [Message: {e.Message}]");
      }
    }
    public async Task<byte[]> ReadBytesAsync(int numberBytesToRead) {
      try {
        // A single ReadAsync returns whatever is available up to the requested count, so the
        // buffer is trimmed to the count received; asking for 64 and receiving 10 gives a 10-byte
        // array, and receiving 0 gives an empty one.
        var readBytes = new byte[numberBytesToRead];
        int bytesReceived = await DeviceStream.ReadAsync(readBytes, 0, numberBytesToRead).ConfigureAwait(false);
        Array.Resize(ref readBytes, bytesReceived);
        return readBytes;
      } catch (Exception e) {
        throw new ConnectionErrorException("Exception occurred while reading bytes from USB", e);
      }
    }

    public async Task<bool> WriteBytesAsync(byte[] bytes) {
      try {
        await DeviceStream.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
        await DeviceStream.MyFlushAsync().ConfigureAwait(false);
        // After the flush, each successful write waits a fixed 50 ms before returning true.
        await Task.Delay( 50 ).ConfigureAwait( false );
        return true;
      } catch (Exception e) {
        Trace.Warning(ExceptionMessage.Handled(e, $"Something went wrong while writing bytes to device."));
        return false;
      }
    }
    public async Task<bool> WriteStreamAsync(Stream stream) {
      try {
        Trace.Verbose($"{nameof(WriteStreamAsync)}() - Copy Stream");
        // Copies the source from its current position to its end; the source stream is not
        // disposed here.
        await stream.CopyToAsync(DeviceStream).ConfigureAwait(false);
        await DeviceStream.MyFlushAsync().ConfigureAwait(false);
        await Task.Delay( 50 ).ConfigureAwait( false );
        Trace.Verbose($"{nameof(WriteStreamAsync)}() - Stream copied successfully");
        return true;
      } catch (Exception e) {
        Trace.Warning(ExceptionMessage.Handled(e, $"Something went wrong while writing stream to device."));
        return false;
      }
    }
    internal static UsbFileStream CreateDeviceStream( UsbDeviceInstance usbDevice, ITrace trace ) {
      if ( usbDevice == null )
        return null;
      // A null or empty path returns null before any handle is opened.
      string devicePath = USB.GetConnectedDevice( usbDevice );
      if ( string.IsNullOrEmpty( devicePath ) ) {
        trace.Verbose( $"Device path not found for USB connection. [{usbDevice}]" );
        return null;
      }
      var fileHandle = USB.CreateDeviceHandle( devicePath );
      var fileStream = new FileStream( fileHandle, FileAccess.ReadWrite );
      return new UsbFileStream( fileStream, trace );
    }
  }
}
