using Torlafen.Print.Modules;
using Torlafen.Print.Mock.Status;

namespace Torlafen.Print.Mock
{
	/// <summary>
	/// Provides an ITorlafenPrinter that uses MockStatusConnection as backend.
	/// It also provides an IHaveLabelSensor which is implemented to update using the internal factory bits sent by MockStatusConnection.
	/// </summary>
	public class MockLabelPrinter : MockTorlafenPrinter, IHaveLabelSensor
	{
		public MockLabelPrinter(string printerName) : base( printerName )
		{
			LabelSensor = new LabelSensor( HiddenLabelStatus );
		}

		internal MockLabelFeedStatus HiddenLabelStatus { get; } = new MockLabelFeedStatus();
		public LabelSensor LabelSensor { get; }
	}
}
