/*
 * Wraps a CassetteSizes value so it can be shown as text and read back. ToString and Parse are
 * inverse mappings between the four sizes and strings such as "Size 3". Implicit conversions let
 * the record and the enum stand in for each other, which Parse relies on to return an enum value
 * as a record. Any unrecognized string, null included, parses as Size1, matching ToString's
 * fallback for unlisted enum values.
 */
using System;
using System.Collections.Immutable;
using System.Xml.Serialization;

namespace Torlafen.Printing
{
	/// <summary>
	/// Represents the size of a print cassette in a Torlafen Autoloader printer.
	/// </summary>
	public record CassetteSizeRecord
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CassetteSizeRecord"/> class.
		/// </summary>
		/// <param name="size">The cassette size.</param>
		public CassetteSizeRecord(CassetteSizes size) => Size = size;

		/// <summary>
		/// Gets the cassette size. 
		/// </summary>
		public CassetteSizes Size { get; }

		/// <summary>
		/// Returns the string representation of the <see cref="Size"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString() =>
			Size switch
			{
				CassetteSizes.Size2 => "Size 2",
				CassetteSizes.Size3 => "Size 3",
				CassetteSizes.Size4 => "Size 4",
				_ => "Size 1"
			};
		
		/// <summary>
		/// Used to implicitly convert a <see cref="CassetteSizeRecord"/> to a <see cref="CassetteSizes"/>.
		/// </summary>
		/// <param name="value">The cassette size to convert.</param>
		/// <returns></returns>
		public static implicit operator CassetteSizes(CassetteSizeRecord value)
		{
			// A null record makes this throw NullReferenceException, since Size is read directly.
			return value.Size;
		}

		/// <summary>
		/// Creates a new record each time; records compare by value, so two conversions of the same
		/// size are equal.
		/// </summary>
		public static implicit operator CassetteSizeRecord(CassetteSizes value)
		{
			return new CassetteSizeRecord(value);
		}

		/// <summary>
		/// Converts the string representation of a print cassette size to its <see cref="CassetteSizes"/> equivalent.
		/// </summary>
		/// <param name="value">A string that contains the name of a printer cassette size to convert.</param>
		/// <returns>An enumerated constant that is equivalent to the printer cassette size name given by <paramref name="value"/>.</returns>
		public static CassetteSizeRecord Parse(string value) =>
			value switch
			{
				"Size 2" => CassetteSizes.Size2,
				"Size 3" => CassetteSizes.Size3,
				"Size 4" => CassetteSizes.Size4,
				_ => CassetteSizes.Size1
			};
	}
}
