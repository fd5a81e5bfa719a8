using Torlafen.Print.Modules;
using Torlafen.Print.Mock.Status;

namespace Torlafen.Print.Mock
{
	/// <summary>
	/// Provides an ITorlafenPrinter where that uses MockStatusConnection as backend.
	/// It also provides an IHavePrinthead which is implemented to update using the internal
	/// integer bits sent by MockStatusConnection.
	/// </summary>
	public class MockPrintHeadPrinter : MockTorlafenPrinter, IHavePrintHead
	{
		public MockPrintHeadPrinter(string printerName) : base(printerName)
		{
			PrintHead = new UnibodyPrinthead( HiddenPrintheadStatus );
		}

		internal MockPrintHeadStatus HiddenPrintheadStatus { get; } = new MockPrintHeadStatus();
		public PrintHead PrintHead { get; }
	}
}
