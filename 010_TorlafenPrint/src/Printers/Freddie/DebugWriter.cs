using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface;
using Torlafen.FileSystem;

namespace Torlafen.Print.Printers.Freddie
{
	public class DebugWriter
	{
		public LinkedList<string> Entries { get; } = new LinkedList<string>();


		/// <summary>
		/// How big we're willing to let the debug log file from the Freddie status string get before we zip it up and start new
		/// </summary>
		public int MaxFileSizeKb { get; } = 2048;

		/// <summary>
		/// How many lines of the debug log do we want to have cached in RAM so we can substantially present them
		/// over the API if called for
		/// </summary>
		public int MaxLineCount { get; } = 1000;

		public int MaxLineLength { get; } = 150;

		/// <summary>
		/// Whether the last received data ended with a line break; if not, the next data continues that line
		/// </summary>
		private bool WasLastEntryNewlineTerminated { get; set; } = true;

		public DebugWriter(IForwardReadData connectionMonitor)
		{
			ConnectionMonitor = connectionMonitor;
			ConnectionMonitor.DataReceived += ConnectionMonitor_DataReceived;
		}

		public IForwardReadData ConnectionMonitor { get; }

		public string WriteToPath { get; private set; }

		public bool EnableLogging(string logLocation = null)
		{
			var conn = ConnectionMonitor.Connection;
			if (logLocation == null) logLocation = Path.Combine(ConfigRoot.Locations.TorlafenPrintFolder, "Devices");
			var classUri = conn.DeviceInstance.ClassUri;
			var instanceUri = conn.DeviceInstance.InstanceUri;

			var objPath = Path.Combine(logLocation, classUri, instanceUri);
			MyDirectory.EnsureDirectoryExists(objPath);

			if (!Directory.Exists(objPath)) //if we're using the normal location - should take care of it. If we're using other locations, w/e
			{
				return false;
			}

			WriteToPath = Path.Combine(objPath, "Debug.log");
			return true;
		}

		public string GetByteString(IReadOnlyList<byte> bytes)
		{
			return Encoding.ASCII.GetString(bytes.ToArray());
		}

		public string GetCurrentString()
		{
			var sb = new StringBuilder();
			foreach (var entry in Entries)
			{
				sb.AppendLine(entry);
			}

			return sb.ToString();
		}

		private void CacheEntry(string byteString)
		{
			using (var sr = new StringReader(byteString))
			{
				while (sr.ReadLine() is {} line)
				{
					if (WasLastEntryNewlineTerminated || Entries.Last == null)
					{
						Entries.AddLast(line);
					}
					else
					{
						Entries.Last.Value += line;
						WasLastEntryNewlineTerminated = true;
					}
				}

				var endChar = byteString.Last();
				WasLastEntryNewlineTerminated = endChar == '\n' || endChar == '\r';

				while (Entries.Count > MaxLineCount)
				{
					Entries.RemoveFirst();
				}
			}
		}

		private void ConnectionMonitor_DataReceived(object sender, IReadOnlyList<byte> e)
		{
			var dataStr = GetByteString(e);
			CacheEntry(dataStr);
			MaybeWriteFile(dataStr);
		}

		private void MaybeWriteFile(string dataString)
		{
			if (WriteToPath == null) return;

			try
			{
				File.AppendAllText(WriteToPath, dataString);
			}
			catch
			{
				// ignored
			}

			//should we bundle it up and start over
			var fi = new FileInfo(WriteToPath);
			if (!fi.Exists || fi.Length < MaxFileSizeKb * 1024) return;

			//zip it!
			try
			{
				var zipLoc = Path.Combine(Path.GetDirectoryName(WriteToPath),
					Path.GetFileNameWithoutExtension(WriteToPath) + System.DateTime.Now.ToString("--yyyy-MM-dd--HH-mm-ss") + ".zip");

				using (var zip = ZipFile.Open(zipLoc, ZipArchiveMode.Create))
				{
					zip.CreateEntryFromFile(WriteToPath, "debugLog.txt");
					File.Delete(WriteToPath);
				}
			}
			catch
			{
				// ignored
			}
		}
	}
}
