/*
 * Wraps a byte sequence as a J4000 printer command. The sequence is either taken from an existing
 * LX910 command or built by a static J4000-only method. The public constructor reuses the LX910
 * command's Bytes. The private one lets only this class's factory methods build raw sequences.
 */
namespace Torlafen.Print.OEM.J4000Definitions
{
    using global::Torlafen.Print.PrinterDefinitions;
    using global::Torlafen.Print.PrinterDefinitions.LX910;

    public class J4000ByteCommand : IPrinterCommand
    {
        public J4000ByteCommand(LX910ByteCommand baseCommand)
        {
            this.Bytes = baseCommand.Bytes;
        }

        private J4000ByteCommand(ByteSequence bytes)
        {
            this.Bytes = bytes;
        }

        public ByteSequence Bytes { get; }

        /// <summary>
        /// Passes the fixed seven bytes through ConcatChecksum, so the command carries that call's
        /// result rather than the raw bytes. Each call builds a new instance.
        /// </summary>
        public static J4000ByteCommand C14_ClearPrintCounter() =>
            new J4000ByteCommand(new ByteSequence(new byte[] { 0x1B, 0x04, 0x14, 0xAA, 0xBB, 0xCC, 0xDD }).ConcatChecksum());
        
        public byte[] GetBytes() => this.Bytes.GetBytes();
    }
}
