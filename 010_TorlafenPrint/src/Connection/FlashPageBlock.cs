/*
 * Cuts a 256-byte payload from offset 12 of a reply into an immutable record; updates clone the
 * array, overlay bytes and return a new record.
 */
using System;
using System.Linq;
using Torlafen.Common.Functional;

namespace Torlafen.Print.Connection;

public record FlashPageBlock
{
	public FlashPageBlock(int responseId, byte[] bytes)
	{
		ResponseId = responseId;
		Bytes = bytes;
		if (bytes.Length != 256) throw new ArgumentException("Bytes must have length 256");
	}

	public int ResponseId { get; }

	public byte[] Bytes { get; private init; }

	public static Maybe<FlashPageBlock> Parse(byte[]? bytes, int responseId)
	{
		// A null reply yields No; a reply of the wrong length throws.
		if (bytes is null) return Maybe<FlashPageBlock>.No;
		if (bytes.Length != 270) throw new FormatException();

		var actualBytes = bytes.Skip(12).Take(256).ToArray();
		var block = new FlashPageBlock(responseId, actualBytes);
		return Maybe<FlashPageBlock>.Yes(block);
	}


	public FlashPageBlock WithUpdatedBytes(byte[] bytes)
	{
		if (Bytes.Length != bytes.Length) throw new ArgumentException("New bytes must have the same length as the old");

		// The with expression skips the constructor, so this check keeps the 256-byte length.
		return this with {Bytes = bytes};
	}


	public FlashPageBlock UpdateBytes(byte[] toUpdate, int offset)
	{
		var data = (byte[])Bytes.Clone();
		// Throws if offset plus length passes 256, e.g. 10 bytes at offset 250.
		toUpdate.CopyTo(data, offset);

		return WithUpdatedBytes(data);
	}
}
