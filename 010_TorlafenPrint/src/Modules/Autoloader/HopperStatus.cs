/*
 * Reads a hopper's raw status byte: 128 means missing, 100 unknown, and any other value is a
 * cassette count, also reported as a percentage of 40.
 */
using Torlafen.Print.Printers.Cassette;

namespace Torlafen.Print.Modules.Autoloader;

public record HopperStatus
{
	public HopperStatus(byte rawBinValue)
	{
		RawBinValue = rawBinValue;
	}

	public byte RawBinValue { get; }

	public byte GetCassettesRemaining()
	{
		return this.State switch
		{
			HopperStates.Normal => RawBinValue,
			_ => 0
		};
	}

	public HopperStates State => RawBinValue switch
	{
		CassettePrinter.HopperMissing => HopperStates.Missing,
		CassettePrinter.HopperUnknown => HopperStates.Unknown,
		_ => HopperStates.Normal
	};

	/// <summary>
	/// Raw 30 gives 75; the cast truncates, so 33 gives 82, and counts above 40 exceed 100.
	/// </summary>
	public int GetPercentRemaining() => (int)(GetCassettesRemaining() 
	                                          / 40d * 100d);
}
