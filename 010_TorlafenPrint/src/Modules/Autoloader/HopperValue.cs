/*
 * Holds one value for each of the four hopper bins, always enumerated in bin order 1 to 4. Map
 * builds a new HopperValue by transforming every bin, GetBinValue selects a single bin, and Parse
 * builds one from a sequence of exactly four items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Torlafen.Print.Modules.Autoloader;

public record HopperValue<T>(T Bin1, T Bin2, T Bin3, T Bin4) : IEnumerable<T>
{
	public T Bin1 { get; init; } = Bin1;
	public T Bin2 { get; init; } = Bin2;
	public T Bin3 { get; init; } = Bin3;
	public T Bin4 { get; init; } = Bin4;

	public IEnumerator<T> GetEnumerator()
	{
		yield return Bin1;
		yield return Bin2;
		yield return Bin3;
		yield return Bin4;
	}

	public HopperValue<TMap> Map<TMap>(Func<T, TMap> mapFunc) =>
		new HopperValue<TMap>(mapFunc(Bin1), mapFunc(Bin2), mapFunc(Bin3), mapFunc(Bin4));

	/// <summary>
	/// This overload also passes each value's bin to the mapping function.
	/// </summary>
	public HopperValue<TMap> Map<TMap>(Func<T, HopperBins, TMap> mapFunc) =>
		new HopperValue<TMap>(mapFunc(Bin1, HopperBins.Bin1), mapFunc(Bin2, HopperBins.Bin2),
			mapFunc(Bin3, HopperBins.Bin3), mapFunc(Bin4, HopperBins.Bin4));

	/// <summary>
	/// Throws for any HopperBins value outside the four named bins, such as an integer cast to the
	/// enum.
	/// </summary>
	public T GetBinValue(HopperBins bin)
	{
		return bin switch
		{
			HopperBins.Bin1 => Bin1,
			HopperBins.Bin2 => Bin2,
			HopperBins.Bin3 => Bin3,
			HopperBins.Bin4 => Bin4,
			_ => throw new InvalidOperationException()
		};
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	/// <summary>
	/// Count() and ToArray() each enumerate the source, so a lazily generated sequence runs twice;
	/// any count other than 4 throws before anything is copied.
	/// </summary>
	public static HopperValue<T> Parse(IEnumerable<T> sourceValues)
	{
		if (sourceValues.Count() != 4)
			throw new ArgumentException(
				"Source values must have exactly 4 elements to parse into HopperValues");
		var valueArray = sourceValues.ToArray();
		return new HopperValue<T>(valueArray[0], valueArray[1], valueArray[2], valueArray[3]);
	}
}
