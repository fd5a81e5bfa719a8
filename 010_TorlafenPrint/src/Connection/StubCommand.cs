/*
 * Printer command placeholder whose payload is a chosen number of zero bytes, one by default;
 * Count and GetBytes both read that single ByteSequence.
 */
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Connection {
  public class StubCommand : IPrinterCommand {
    public StubCommand()
      : this( 1 ) { }

    public StubCommand( int count ) {
      Bytes = new ByteSequence( new byte[count] );
    }

    public ByteSequence Bytes { get; }

    public int Count => Bytes.Length;

    public byte[] GetBytes() {
      return Bytes.GetBytes();
    }
  }
}
