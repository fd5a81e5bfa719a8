/*
 * Builds byte commands for the Eddie printer. Each system-page write starts with the shared escape
 * prefix, followed by the payload and a trailing checksum.
 */
using Torlafen.Print.Connection;
using System.Text;

namespace Torlafen.Print.Printers.EddieDefinitions
{
    public class EddieByteCommand : IPrinterCommand
    {
        private EddieByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }

        public ByteSequence Bytes { get; }
        public bool WasSent { get; set; }
        public byte[] GetBytes() => Bytes.GetBytes();

        /// <summary>
        /// The sequence is 1B 04 00, then offset, count and two data bytes, then a checksum.
        /// </summary>
        public static EddieByteCommand C00_SystemPage(byte offset, byte numberBytes, byte byte1, byte byte2)
            => new EddieByteCommand(ToHC11.Append(new byte[] {0x00, offset, numberBytes, byte1, byte2}).AppendChecksum());

        /// <summary>
        /// Passes C00_SystemPage as the factory the builder uses to create each command.
        /// </summary>
        public static SystemPageBuilder<EddieByteCommand> SystemPageBuilder()
            => new SystemPageBuilder<EddieByteCommand>(C00_SystemPage);

        private static ByteSequence ToHC11 { get; } = new ByteSequence(new byte[] { 0x1B, 0x04 });
    }
}
