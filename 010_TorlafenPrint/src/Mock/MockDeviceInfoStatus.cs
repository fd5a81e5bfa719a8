/*
 * Supplies a fixed device-info status for tests: the informational properties are freely settable,
 * and the command and parsing methods ignore their input.
 */
using System.IO;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print.Mock
{
	/// <summary>
	/// Provides a status state that only supplies getters
	/// </summary>
	public class MockDeviceInfoStatus : IDeviceInfoStatus
	{
		public MockDeviceInfoStatus() 
		{

		}

		/// <summary>
		/// GetSerialNumberFromFlashPage returns this as it stands, whatever bytes are passed, so
		/// tests set it to choose the serial number seen.
		/// </summary>
		public string SerialNumberToReturn { get; set; } = "20000000000";

		public byte AmbientTemperature { get; set; }
		public byte[] ErrorBytes { get; set; }
		public char ProductCode { get; set; }
		public byte ModelNumber { get; set; }
		public byte OEM { get; set; }
		public int RecordNumber { get; set; }
		public uint TotalPrints { get; set; }

		public string GetSerialNumberFromFlashPage( byte[] flashData )
		{
			return SerialNumberToReturn;
		}

		/// <summary>
		/// Each command builder returns a fresh one-byte zero array, whatever page number is given.
		/// </summary>
		public byte[] GetFlashPageCommand( int pageNumber )
		{
			return new byte[ 1 ];
		}

		public byte[] GetStatusBytes()
		{
			return new byte[ 1 ];
		}

		public byte[] StoreFlashPageCommand( int pageNumber )
		{
			return new byte[ 1 ];
		}

		public void WriteStatusData( TextWriter writer )
		{
		}
	}
}
