using System;
using System.Diagnostics;
using System.IO;
using Torlafen.Print.Connection;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Mock.Status;

namespace Torlafen.Print.Mock
{
	/// <summary>
	/// An IPrinterConnection implementaion that responds with mock status bytes and acts as teh back end to all other mock printers.
	/// </summary>
	public class MockPrinterConnection : IPrinterConnection
	{
		/// <summary>
		/// Gets or sets whether or not commands can be sent. True by default.
		/// Set to false to test error conditions.
		/// </summary>
		public bool CanSendCommands { get; set; } = true;

		IConnectionStrategy IPrinterConnection.ConnectionStrategy { get; }

		bool IPrinterConnection.SendCommandWithResponse( IPrinterCommand command, IResponse response, int millisecondWait, bool forceSend )
		{
			return true;
		}

		bool IPrinterConnection.ForceSendCommand( IPrinterCommand command )
		{
			return true;
		}

		bool IPrinterConnection.SendCommand( IPrinterCommand command )
		{
			return true;
		}

		bool IPrinterConnection.SendFile( string path, bool forceSend )
		{
			return true;
		}

		bool IPrinterConnection.SendStream( Stream stream, bool forceSend )
		{
			return true;
		}

		bool IPrinterConnection.SendRawFileToSpooler( string printerName, string fileName, string documentNameInSpooler )
		{
			return true;
		}

		bool IPrinterConnection.SendRawBytesToSpooler( string printerName, IntPtr pBytes, int dwCount, string documentNameInSpooler )
		{
			return true;
		}

		void IPrinterConnection.EnableTracing( TraceSource source )
		{
		}

		ReceiveResult IPrinterConnection.ReceiveBytes( int numberOfBytes, ref byte[] bytesRead )
		{
			return ReceiveResult.Success;
		}

		void IPrinterConnection.ConnectPrinter( ITorlafenPrinter printer )
		{
			throw new NotImplementedException();
		}
	}
}
