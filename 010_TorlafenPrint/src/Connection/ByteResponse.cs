using System;

namespace Torlafen.Print.Connection
{
	/// <summary>
	/// A general response buffer that takes in a designated number of bytes
	/// </summary>
	public class ByteResponse : IResponse
	{
		/// <summary>
		/// Constructor for Byte Resposne
		/// </summary>
		/// <param name="length">how many bytes should be parsed into the response</param>
		public ByteResponse(int length)
		{
			ResponseLength = length;
		}

		/// <summary>
		/// how many bytes are being parsed into the response
		/// </summary>
		public int ResponseLength { get; }

		/// <summary>
		/// the bytes being stored in the response
		/// </summary>
		public byte[] Bytes { get; private set; }

		/// <summary>
		/// Stores a given array of bytes into the buffer.
		/// </summary>
		/// <param name="bytesRead">bytes being read from connection</param>
		public void StoreData(byte[] bytesRead)
		{
			if (bytesRead.Length != ResponseLength) throw new ArgumentException($"Bytes provided is an incorrect length. [Expected: {ResponseLength}] [Actual: {bytesRead.Length}]");
			Bytes = bytesRead;
		}
	}
}
