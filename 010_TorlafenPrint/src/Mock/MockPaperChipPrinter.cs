using Torlafen.Print.Modules;
using Torlafen.Print.Mock.Status;

namespace Torlafen.Print.Mock
{
	/// <summary>
	/// Provides an ITorlafenPrinter that uses MockStatusConnection as backend.
	/// It also provides an IHavePaperChip which is implemented to update using the internal media chip data bits sent by MockStatusConnection.
	/// </summary>
	public class MockPaperChipPrinter : MockTorlafenPrinter, IHavePaperChip
	{
		public MockPaperChipPrinter(string printerName) : base( printerName )
		{
			PaperChip = new PaperChipReader( MockPaperChipStatus );
		}

		public MockPaperChipStatus MockPaperChipStatus { get; } = new MockPaperChipStatus();
		public PaperChipReader PaperChip { get; }
	}
}
