/*
 * Converts between the per-hopper byte indices held in a printer property and HopperDescription
 * values, using AllDescriptions as a one-based lookup table. HopperDescriptions builds a new
 * InterpretedProperty on every access. Its read mapping clamps each index into range and picks the
 * matching element. Its write mapping checks that each description is in the list and turns it
 * into a one-based byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Common.Logging;

namespace Torlafen.Print.Modules.Autoloader
{
	public class HopperTypes
	{
		public HopperTypes(IPrinterProperty<HopperValue<byte>> sourceIndices, IEnumerable<HopperDescription> allDescriptions, ITrace trace)
		{
			SourceIndices = sourceIndices ?? throw new ArgumentNullException(nameof(sourceIndices));
			AllDescriptions = allDescriptions ?? throw new ArgumentNullException(nameof(allDescriptions));
			// With an empty list the clamp would yield 0, and ElementAt(-1) would throw on the
			// first read, so an empty list is rejected at construction.
			if (!AllDescriptions.Any()) throw new ArgumentException("All Descriptions cannot be an empty collection. At least one element is required");
			Trace = trace;
		}
		public ITrace Trace { get; }
		private IPrinterProperty<HopperValue<byte>> SourceIndices { get; }
		public IPrinterProperty<HopperValue<HopperDescription>> HopperDescriptions => GetHopperDescriptionProperty();
		public IEnumerable<HopperDescription> AllDescriptions { get; }
		
		private IPrinterProperty<HopperValue<HopperDescription>> GetHopperDescriptionProperty()
		{
			return new InterpretedProperty<HopperValue<byte>, HopperValue<HopperDescription>>(
				SourceIndices,
				hopperIndices =>
				{
					var count = AllDescriptions.Count();
					// Each index is clamped to the range 1..count. With three descriptions, index
					// 0 becomes 1 and selects the first, and index 7 becomes 3 and selects the
					// third.
					var intHopperIndices = hopperIndices
						.Map(b => Math.Max(b, (byte) 1)) // Indices in the printer are one-indexed
						.Map<int>(b => Math.Min(b, count)); // Don't let the byte go out of the range of the list
					return intHopperIndices.Map(b => AllDescriptions.ElementAt(b - 1));
				},
				hopperDescriptions =>
				{
					if(hopperDescriptions == null) throw new ArgumentNullException(nameof(hopperDescriptions));
					// Membership uses default equality. Any unknown description throws before
					// anything is converted, so a partial mapping is never returned.
					if (hopperDescriptions.Any(d => !AllDescriptions.Contains(d)))
					{
						throw new ArgumentException("Description was not found to map to index");
					}
					// Find the index for each description and return it
					  // The printer is one-indexed
					return hopperDescriptions.Map(d => Convert.ToByte(OneBasedIndexOf(d, AllDescriptions)));
				});
		}

		/// <summary>
		/// Returns the position of the first equal element, so duplicates resolve to the earliest
		/// one. An absent value makes FirstOrDefault return null and .Item2 throw, which is why the
		/// write mapping checks membership first.
		/// </summary>
		internal static int OneBasedIndexOf<T>(T value, IEnumerable<T> source) =>
			source
				.Select((v, i) => Tuple.Create(v, i))
				.FirstOrDefault(t => object.Equals(t.Item1, value))
				.Item2 + 1;
	}
}
