/*
 * Converts a packet whose bytes are ASCII text into a packet holding the bytes that text
 * describes: the text is decoded, parsed by ByteSequence.Parse, and rewrapped with the original
 * record type. Only the Some branch is returned here.
 */
using Optional;
using Torlafen.Print;
using Torlafen.Print.DeviceInterface.StatusParsing;
using Torlafen.Print.PrinterDefinitions;
using System.Linq;
using System.Text;

namespace Torlafen.Print.StatusParsing
{
    public class AsciiByteParser : IByteParser<StatusPacket>
    {
        public AsciiByteParser()
        {
            
        }
        
        public Option<StatusPacket, ByteReadingIssues> ParseBytes(StatusPacket packet)
        {
            var str = Encoding.ASCII.GetString(packet.Bytes.ToArray());
            var bytes = ByteSequence.Parse(str).GetBytes();
            var statusPacket = new ManualStatusPacket(bytes, packet.RecordType);

            return statusPacket.Some<StatusPacket, ByteReadingIssues>();
        }
    }
}
