using Torlafen.Print.Modules;

namespace Torlafen.Print.Mock
{
	
	/// <summary>
	/// Provides an printer implementing MockCommandConnection and IHaveXyCutter.
	/// IHaveXyCutter is Implemented with an object that only tracks the present setting of things.
	/// </summary>
	public class MockXyCutterPrinter : MockTorlafenPrinter, IHaveXyCutter
	{
		public MockXyCutterPrinter( string printerName ) : base(printerName)
		{
			XyCutter = new MockXyCutter();
		}

		public IXyCutter XyCutter { get; }
	}
}
