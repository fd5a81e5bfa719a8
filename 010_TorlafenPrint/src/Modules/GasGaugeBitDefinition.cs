/*
 * Splits the starting bit count into whole set bytes and leftover bits, then pads the front with
 * zero bytes so the sequence fills the gauge size.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Modules;

public record GasGaugeBitDefinition(byte UnitsPerBit, byte StartingBitCount) {
	public IEnumerable<byte> CalculateStartingBits(int gasGaugeSize) {
		if (gasGaugeSize == 0) throw new System.ArgumentException(nameof(gasGaugeSize));
		var numStartingBytes = (StartingBitCount / 8);
		var numRemainderBits = (StartingBitCount % 8);
		var hasRemainderBits = numRemainderBits > 0;
		var numStartingByteSlots = numStartingBytes + (hasRemainderBits ? 1 : 0);
		// Nine bits need two byte slots, so a gauge of size one is rejected.
		if (numStartingByteSlots > gasGaugeSize) throw new System.ArgumentException(nameof(gasGaugeSize));

		var numStartingEmptyByteSlots = gasGaugeSize - (numStartingBytes + (hasRemainderBits ? 1 : 0));
		// Leftover bits are set from the high end: three bits give 128+64+32 = 224.
		var startingPartialByte = System.Convert.ToByte(Enumerable.Range(0, numRemainderBits).Select(i => (128 >> i)).Sum());

		return Enumerable.Repeat((byte)0, numStartingEmptyByteSlots)
			.MaybeAppend(startingPartialByte, hasRemainderBits)
			.Concat(Enumerable.Repeat((byte)0xFF, numStartingBytes));
	}
}
