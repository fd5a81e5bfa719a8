using System.Collections.Generic;
using System.Linq;
using System.Text;
using Optional.Unsafe;
using Torlafen.Print.StatusParsing;

namespace Torlafen.Print.Printers.Freddie
{
	// Some devices (currently just Freddie) contain both a status string and
	// "binary" mode on the same data stream. This class will iterate through the bytes
	// emitted from the device and return a sequence of StatusPackets parsed from those bytes.
	public static class PacketSplitter
	{
		// Return all the data for each packet within the string of bytes.
		private static IEnumerable<IReadOnlyList<byte>> SplitStatusString(IReadOnlyList<byte> bytes,
			string startString = "[[START]]", string endString = "[[END]]")
		{
			var startBytes = Encoding.ASCII.GetBytes(startString);
			var endBytes = Encoding.ASCII.GetBytes(endString);
			IEnumerable<byte> currentBytes = bytes;
			while (currentBytes.Any())
			{
				var startIndex = currentBytes.IndexOf(startBytes);

				if (startIndex < 0) //there are no start strings, we're done!
				{
					break;
				}

				var dataStart = startIndex + startBytes.Length;

				currentBytes = currentBytes.Skip(dataStart);

				var endIndex = currentBytes.IndexOf(endBytes);

				var skipCount = 0;
				if (endIndex >= 0)
				{
					skipCount = endIndex + endBytes.Length; // skip all the bytes of the end marker AND what we have
				}
				else //hm. Lets jump to the start instead.
				{
					var nextStartIndex = currentBytes.IndexOf(startBytes);
					if (nextStartIndex < 0) //alright, were really finished here?
					{
						break;
					}

					// use the position of the newly found start
					endIndex = nextStartIndex;
					skipCount = endIndex; // we don't want to skip what we have just yet
				}

				yield return currentBytes
					.Take(endIndex)
					.ToArray();

				currentBytes = currentBytes.Skip(skipCount);
			}
		}

		public static IEnumerable<StatusPacket> SplitPackets(
				IEnumerable<byte> bytes, IPacketParser<StatusPacket> packetParser)
		{
			var nextBytes = bytes;
			while (nextBytes.Any())
			{
				var packet = packetParser.ParseBytes(nextBytes, out var evaluatedCount);
				
				nextBytes = nextBytes.Skip(evaluatedCount);
				
				if (packet.HasValue)
				{
					yield return packet.ValueOrFailure();
				}
			}
		}
	}
}
