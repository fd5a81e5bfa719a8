/*
 * Builds LX910 byte commands from a two-byte prefix, an opcode with its arguments and an appended
 * checksum. Instances come only from the static factories, because the constructor is private, and
 * SystemPageBuilder hands the system-page factory to a generic builder.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Commands;

namespace Torlafen.Print.Printers.LX910Definitions
{
    public class LX910ByteCommand : IPrinterCommand
    {
        private LX910ByteCommand(ByteSequence bytes)
        {
            Bytes = bytes;
        }
        /// <summary>
        /// The frame is 0x1B 0x04, opcode 0x00, the setting offset, a byte count and two value
        /// bytes, followed by the checksum.
        /// </summary>
        public static LX910ByteCommand C00_SystemPage(byte offset, byte numberBytes, byte byte1, byte byte2) => new LX910ByteCommand(ToHC11.Append(new byte[] { 0x00, offset, numberBytes, byte1, byte2 }).AppendChecksum());

        /// <summary>
        /// The frame is 0x1B 0x06, opcode 0x07, the three given octets and the fixed 0xA5, followed
        /// by the checksum.
        /// </summary>
        public static LX910ByteCommand NewST07_StoreNewMacAddress(byte octet4, byte octet5, byte octet6) => new LX910ByteCommand(NewStm.Append(new byte[] { 0x07, octet4, octet5, octet6, 0xA5 }).AppendChecksum());

        public static SystemPageBuilder<LX910ByteCommand> SystemPageBuilder() => new SystemPageBuilder<LX910ByteCommand>(C00_SystemPage);

        public ByteSequence Bytes
        {
            get;
        }

        public byte[] GetBytes() => Bytes.GetBytes();

        public bool WasSent
        {
            get;
            set;
        }
        static ByteSequence ToHC11
        {
            get;
        } = new ByteSequence(new byte[] { 0x1B, 0x4 });
        static ByteSequence NewStm
        {
            get;
        } = new ByteSequence(new byte[] { 0x1B, 0x6 });
    }
}
