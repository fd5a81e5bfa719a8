using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock.Status
{
	/// <summary>
	/// Provides a HC11 status that only supplies getters
	/// </summary>
	public class MockHC11Status : IHC11Status
	{
		public MockHC11Status() { }

		public string FirmwareChecksum { get; set; }
		public string FirmwareDate { get; set; }
		public string FirmwareVersion { get; set; } = "1.00";
		public int PgaVersion { get; set; } = 5;
	}
}
