/*
 * Translates each hopper's style index, a 1-based position in AllDescriptions, to its description
 * and back. InterpretProperty hands a byte-valued printer property to InterpretedProperty together
 * with both mappings, so callers can work with descriptions instead of raw indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Common.Collections;

namespace Torlafen.Print.Modules.Autoloader;

public record CassetteStyleTable
{
	public CassetteStyleTable(RecordCollection<HopperDescription> allDescriptions)
	{
		AllDescriptions = allDescriptions;
	}

	public RecordCollection<HopperDescription> AllDescriptions { get; }

	/// <summary>
	/// Returns the length of the description list as produced by SerializeHopperDescriptions.
	/// </summary>
	public int GetFinalLength()
	{
		var properlyBounded = this.AllDescriptions;
		var serialized = properlyBounded.SerializeHopperDescriptions();
		return serialized.Length;
	}

	public IPrinterProperty<HopperValue<HopperDescription>> InterpretProperty(IPrinterProperty<HopperValue<byte>> sourceIndices)
	{
		return new InterpretedProperty<HopperValue<byte>, HopperValue<HopperDescription>>(
			sourceIndices, 
			MapIndices, 
			MapDescriptions);
	}

	/// <summary>
	/// Each index is clamped to the range 1 to the description count before lookup: with 5
	/// descriptions, 0 becomes 1 and 9 becomes 5. An empty list makes the lookup ElementAt(-1),
	/// which throws.
	/// </summary>
	public HopperValue<HopperDescription> MapIndices(HopperValue<byte> styleIndices)
	{
		var descriptionCount = AllDescriptions.Count();
		var maxIndexBound = styleIndices.Map(static b => Math.Max(b, (byte)1));
		var properlyBounded = maxIndexBound.Map(b => Math.Min(b, descriptionCount));
		return properlyBounded.Map(b => AllDescriptions.ElementAt(b - 1));
	}

	public HopperValue<byte> MapDescriptions(HopperValue<HopperDescription> cassetteStyles)
	{
		if (cassetteStyles is null)
			throw new ArgumentNullException(nameof(cassetteStyles));
		// Every description must already be in the table; if any is missing, no bin is mapped.
		if (cassetteStyles.Any(d => !AllDescriptions.Contains(d)))
		{
			throw new ArgumentException("Description was not found to map to index");
		}
		// Convert.ToByte throws OverflowException for a position above 255.
		return cassetteStyles.Map(d => Convert.ToByte(IndexOf(d, AllDescriptions)));
	}

	/// <summary>
	/// Returns the 1-based position of the first equal item. If nothing matches, FirstOrDefault
	/// returns null and reading Item2 throws; the membership check in MapDescriptions keeps that
	/// from happening there.
	/// </summary>
	internal static int IndexOf<T>(T value, IEnumerable<T> source)
		=> source
			.Select((v, i) => Tuple.Create(v, i))
			.FirstOrDefault(t => object.Equals(t.Item1, value))
			.Item2
		+ 1;
}
