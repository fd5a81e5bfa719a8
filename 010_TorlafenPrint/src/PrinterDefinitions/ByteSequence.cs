using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Torlafen.Print.PrinterDefinitions
{
	public class ByteSequence : IEnumerable<byte>
	{
		public ByteSequence(params byte[] bytes)
		{
			Bytes = bytes;
			Length = bytes.Length;
		}

		public ByteSequence(IEnumerable<byte> bytes)
		{
			Bytes = bytes;
			Length = Bytes.Count();
		}

		public int Length { get; }
		private IEnumerable<byte> Bytes { get; }

		public static ByteSequence Parse(string inputString)
		{
			if (string.IsNullOrEmpty(inputString))
				return new ByteSequence();

			var sequence = new List<byte>();
			var cleanString = string.Concat(inputString.Where(c => !char.IsWhiteSpace(c)));
			for(var byteStart = 0; byteStart < cleanString.Length; byteStart += 2)
			{
				var byteHexChars = (byteStart + 1) == cleanString.Length ? string.Format("0{0}", cleanString[byteStart]) 
					: string.Format("{0}{1}", cleanString[byteStart], cleanString[byteStart + 1]);
				try
				{
					var tempByte = byte.Parse(byteHexChars, NumberStyles.HexNumber);
					sequence.Add(tempByte);
				}
				catch(Exception e)
				{
					throw new FormatException(string.Format("Failed to parse byte [{0}] with value={1}", byteStart, byteHexChars), e);
				}
			}

			return new ByteSequence(sequence.ToArray());
		}

		/// <summary>
		/// Quick an dirty checksum similar to what the printer uses. 
		/// It simply adds all the bytes together. NOTE: the default behavior of
		/// the sum will cause a wrap around of the byte value. That is 0xFF + 0x02 = 0x01
		/// </summary>
		/// <param name="bytes">A Sequence of bytes</param>
		/// <param name="fromIndex">the index of the array to start checksum</param>
		/// <param name="length">the ammount of bytes to include, 1 or more.</param>
		/// <returns>the result</returns>
		public static byte SimpleAdditionChecksum(IReadOnlyList<byte> bytes, int fromIndex, int length)
		{
			if (bytes.Count == 0)
				return 0;

			if (fromIndex < 0 || fromIndex > (bytes.Count - 1))
				throw new ArgumentOutOfRangeException(nameof(fromIndex), "from Index must be non-negative 0 and less than the length of the array-1");

			if (length < 1 || length > bytes.Count)
				throw new ArgumentOutOfRangeException(nameof(length), "toIndex must be greater than 1 and and less than the length of the array.");

			byte result = 0;

			for (var k = fromIndex; k < (length + fromIndex); k++)
			{
				result += bytes[k];
			}
			return result;
		}

		public ByteSequence Append(byte nextByte) => Append(nextByte.Yield());
		public ByteSequence Append(params byte[] nextSequence) => new ByteSequence(Bytes.Concat(nextSequence));
		public ByteSequence Append(IEnumerable<byte> nextSequence) => new ByteSequence(Bytes.Concat(nextSequence));

		public ByteSequence AppendMulti(ushort nextValue)
		{
			var byteHigh = (byte)(nextValue >> 8);
			var byteLow = (byte)(nextValue & 0xff);
			return Append(new[] { byteHigh, byteLow });
		}

		public ByteSequence AppendMulti(uint nextValue)
		{
			var byte1 = (byte)(nextValue >> 24);
			var byte2 = (byte)((nextValue >> 16) & 0xff);
			var byte3 = (byte)((nextValue >> 8) & 0xff);
			var byte4 = (byte)(nextValue & 0xff);
			return Append(new[] { byte1, byte2, byte3, byte4 });
		}

		public ByteSequence AppendSequence(ByteSequence nextSequence) => Append(nextSequence.GetBytes());

		public ByteSequence ConcatChecksum()
		{
			return Append(SimpleAdditionChecksum(Bytes.ToList(), 0, Bytes.Count()));
		}

		public byte[] GetBytes()
		{
			return this.ToArray();
		}

		public IEnumerator<byte> GetEnumerator() => Bytes.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		public ByteSequence PadTo(int count, byte padValue = 0)
			=> (count - Bytes.Count()) > 0 ? Append(Enumerable.Repeat(padValue, count - Bytes.Count())) : this;

		/// <summary>
		/// Calculates a checksum from 0 to length-1 of the last element
		/// </summary>
		/// <returns></returns>
		public ByteSequence WithLastElementChecksum()
		{
			var chkBytes = Bytes.ToArray();

			byte lastElement = chkBytes.Length > 1 ? SimpleAdditionChecksum(chkBytes, 0, chkBytes.Length - 1) : (byte)0;
			chkBytes[chkBytes.Length - 1] = (lastElement);
			return new ByteSequence(chkBytes);

		}

		public override string ToString()
		{
			return ToString(" ");
		}

		/// <summary>
		/// Format the byte array with a custom delimiter.
		/// </summary>
		/// <param name="delimiter"></param>
		/// <returns>the bytes in a human readable hex string</returns>
		public string ToString(string delimiter)
		{
			return string.Join(delimiter, Bytes.Select(s => s.ToString("X2")));
		}
	}
}
