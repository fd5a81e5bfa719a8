using Torlafen.Print.Connection;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
	/// <summary>
	/// Provides and ITorlafenPrinter that uses MockStatusConnection as backend.
	/// It also provides the IHaveAlignment interface.
	/// </summary>
	public class MockAlignmentPrinter : MockTorlafenPrinter, IHaveAlignment 
	{
		public MockAlignmentPrinter(string printerName) : base(printerName)
		{
		}

		public Alignment Alignment => throw new System.NotImplementedException();
	}
}
