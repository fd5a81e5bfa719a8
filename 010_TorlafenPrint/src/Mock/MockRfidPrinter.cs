using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
	/// <summary>
	/// Provides a printer that supports RFID.
	/// The MockStatusConnection is the backend.
	/// The Rfid stub is chosen at construction.
	/// </summary>
	public class MockRfidPrinter : MockTorlafenPrinter, IHaveRfid, IHaveStockFeed
	{
		public MockRfidPrinter(string printerName, IRfidModule rfid) : base(printerName)
		{
			RfidModule = rfid;
		}

		public StockFeed StockFeed { get; }
		public IRfidModule RfidModule { get; }
	}
}
