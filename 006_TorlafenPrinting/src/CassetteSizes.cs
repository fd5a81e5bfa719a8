namespace Torlafen.Printing
{
	/// <summary>
	/// The sizes of the print cassettes of a Torlafen Autoloader printer.
	/// </summary>
	public enum CassetteSizes
	{
		Size1,
		Size2,
		Size3,
		Size4
	}
}
