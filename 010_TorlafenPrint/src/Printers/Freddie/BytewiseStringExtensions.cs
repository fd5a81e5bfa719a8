/*
 * Searches raw device bytes for marker sequences, working on any byte enumerable by enumerating it
 * again.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Printers.Freddie
{
	// Extensions to handle the status string out of the bytes
	public static class BytewiseStringExtensions
	{
		public static int IndexOf(this IEnumerable<byte> bytes, IReadOnlyList<byte> sequence)
		{
			// Counts the input once, then tests each start position by skipping one more byte; a
			// sequence longer than the input returns -1, and an empty one matches at 0.
			for (int _ = bytes.Count(), i = 0; i <= _ - sequence.Count; i++)
			{
				if (bytes.StartsWith(sequence)) return i;
				bytes = bytes.Skip(1);
			}

			return -1;
		}

		public static bool StartsWith(this IEnumerable<byte> bytes, IReadOnlyList<byte> sequence)
		{
			var offset = 0;
			foreach (var b in bytes)
			{
				// Extra input after a full match still counts as a match, while input ending
				// before the whole sequence has matched gives false at the final check.
				if (offset >= sequence.Count) return true;
				if (b != sequence[offset++]) return false;
			}

			return offset >= sequence.Count;
		}
	}
}
