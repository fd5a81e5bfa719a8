using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Connection
{
	/// <summary>
	/// An enumerable collection of bytes with convenience methods to perform common byte sequence tasks.
	/// </summary>
	public class ByteSequence : IEnumerable<byte>
	{
		/// <summary>
		/// Constructs a new <see cref="ByteSequence"/>
		/// </summary>
		/// <param name="bytes">The sequence of bytes that forms the base of the new sequence</param>
		public ByteSequence(params byte[] bytes)
		{
			Bytes = bytes;
		}

		/// <summary>
		/// Constructs a new <see cref="ByteSequence"/>
		/// </summary>
		/// <param name="bytes">The sequence of bytes that forms the base of the new sequence</param>
		public ByteSequence(IEnumerable<byte> bytes)
		{
			Bytes = bytes;
		}

		private IEnumerable<byte> Bytes { get; }

		/// <summary>
		/// Appends a single byte to the end of the sequence
		/// </summary>
		/// <param name="nextByte">The byte to be appended</param>
		/// <returns>A byte sequence that is the combination of the previous sequence and the new byte</returns>
		public ByteSequence Append(byte nextByte) => Append(nextByte.Yield());

		/// <summary>
		/// Appends one or more bytes to the end of this sequence.
		/// </summary>
		/// <param name="nextSequence">The group of bytes to be appended</param>
		/// <returns>A byte sequence that is the combination of the previous sequence and the appended sequence</returns>
		public ByteSequence Append(params byte[] nextSequence) => new(Bytes.Concat(nextSequence));

		/// <summary>
		/// Appends an additional enumerable to the end of the list
		/// </summary>
		/// <param name="nextSequence">The group of additional bytes to be appended</param>
		/// <returns>A new byte sequence combining the previous sequence and the next sequence</returns>
		public ByteSequence Append(IEnumerable<byte> nextSequence) => new(Bytes.Concat(nextSequence));

		/// <summary>
		/// Appends the Checksum (as determined by Torlafen's checksum calculator) of any
		/// bytes before it to the end of the sequence as the final byte.
		/// </summary>
		/// <remarks>A checksum is normally done while constructing a new sequence of bytes, so the final
		/// sequence in all cases is able to test itself against a known check based off of the bytes
		/// behind it.</remarks>
		/// <returns>A new byte sequence containing the bytes from this sequence with the checksum
		/// appended to the end.</returns>
		public ByteSequence AppendChecksum()
		{
			return Append(ComputeChecksum(Bytes.ToList(), 0, Bytes.Count()));
		}

		public byte[] GetBytes()
		{
			return this.ToArray();
		}

		public IEnumerator<byte> GetEnumerator() => this.Bytes.GetEnumerator();

		/// <summary>
		/// Adds 0s to the end of this byte sequence until the length of this sequence is the given number
		/// of bytes.
		/// </summary>
		/// <param name="count">The final number of bytes in the sequence</param>
		/// <returns>
		/// A byte sequence with 0 bytes appended until it reaches the given length,
		/// or this sequence if the length is already met or exceeded
		/// </returns>
		public ByteSequence PadTo(int count) => (count - Bytes.Count()) is var difference && difference > 0
			? Append(Enumerable.Repeat((byte)0, difference))
			: this;

		/// <summary>
		/// Treats this sequence's current final byte as a placeholder for the checksum, and computes the checksum
		/// to replace that value.
		/// </summary>
		/// <returns>
		/// This sequence, with its final value replaced with the checksum as computed of all earlier bytes.
		/// </returns>
		public ByteSequence WithLastElementChecksum()
		{
			var toChecksum = Bytes.ToArray();
			var checksum = toChecksum.Length > 1 ? ComputeChecksum(toChecksum, 0, toChecksum.Length - 1) : (byte)0;
			toChecksum[toChecksum.Length - 1] = checksum;
			return new ByteSequence(toChecksum);
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		/// <summary>
		/// Computes the checksum for a sequence of bytes. Checksum is determined using
		/// Torlafen's Byte Checksum algorithm
		/// </summary>
		/// <param name="bytes">The list from which to take the checksum</param>
		/// <param name="fromIndex">The index of the inclusive start of the range</param>
		/// <param name="toIndex">The index of the exclusive end of the range</param>
		/// <returns>A single byte that represents the checksum of the given range within the list</returns>
		private static byte ComputeChecksum(IList<byte> bytes, int fromIndex, int toIndex)
		{
			if (fromIndex < 0 || fromIndex > (bytes.Count - 1))
				throw new ArgumentOutOfRangeException("fromIndex", $"from Index must be non-negative 0 and less than the length of the array-1");

			if (toIndex < 1 || toIndex > bytes.Count)
				throw new ArgumentOutOfRangeException("toIndex", $"toIndex must be greater than 1 and and less than the length of the array.");

			byte checksum = 0;

			for (int i = fromIndex; i < toIndex; i++)
			{
				checksum += bytes[i];
			}

			return checksum;
		}
	}
}
