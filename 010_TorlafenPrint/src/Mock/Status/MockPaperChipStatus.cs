using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
	/// <summary>
	/// Provides a Media chip status that only supplies getters
	/// </summary>
	public class MockPaperChipStatus : IPaperChipStatus
	{
		public MockPaperChipStatus() { }

		public int MediaLengthRemaining { get; set; }
		public ushort MediaLengthFull { get; set; }
		public byte MediaIdNumber { get; set; }
	}
}
