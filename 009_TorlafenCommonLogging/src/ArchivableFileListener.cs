using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace Torlafen.Common.Logging
{
	public class ArchivableFileListener : DelimitedListTraceListener
	{
		public int MaxLength { get; set; } = 2048;
		private object LogLock { get; } = new object();

		public ArchivableFileListener(string logLocation, string fileName, bool zipArchive)
            : base(Path.Combine(logLocation, fileName))
		{
			LogDirectory = logLocation;
			LogFileName = fileName;
			LogPath = Path.Combine(logLocation, fileName);
			ZipArchive = zipArchive;
            try
            {
                if (!Directory.Exists(LogDirectory))
                {
                    Directory.CreateDirectory(LogDirectory);
                }
            }
            catch
            {
                //NAF
            }
        }

		private string LogArchiveDirectory
		{
			get { return Path.Combine(LogDirectory, "Archive"); }
		}

		public string LogFileName { get; set; }

		private string LogPath { get; }

		private string LogDirectory { get; }
		private bool ZipArchive { get; }

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
		{
            WriteLine($"{DateTime.Now:MM/dd HH:mm:ss.fffffff}; {source}; {eventType.ToString()}; {message}");
        }

		public override void WriteLine(string message)
		{
			lock (LogLock)
			{
				var info = new FileInfo(LogPath);
				if (!info.Exists)
				{
					info.Create().Close();
					info.Refresh();
				}
				if (info.Length / 1024 > MaxLength)
				{
					Close();
					//Rotate the log
					ArchiveLogFile(info);
				}

                try
                {
                    base.WriteLine(message);
                }
                catch (Exception)
                {
                    //NAF
                }
            }
		}

		private void ArchiveLogFile(FileInfo logFile)
		{
			try
			{
				//Set up Directory
				try
				{
					if (!Directory.Exists(LogArchiveDirectory))
					{
						Directory.CreateDirectory(LogArchiveDirectory);
					}
				}
				catch { /* NAF */ }

				var date = DateTime.Now.ToString(CultureInfo.InvariantCulture).Replace('/', '-').Replace(':', ';');
				var logArchiveFilePath = Path.Combine(LogArchiveDirectory, date);

				//Archive the Log File
				if (ZipArchive)
				{
					logArchiveFilePath += ".zip";

					if (File.Exists(logArchiveFilePath))
						return; //File already exists with today's date, no need to re-archive, or potentially conflict with an existing file.

					using (var zip = ZipFile.Open(logArchiveFilePath, ZipArchiveMode.Create))
					{
						zip.CreateEntryFromFile(logFile.FullName, logFile.Name);
					}
				}
				else
				{
					logArchiveFilePath += ".log";

					if (File.Exists(logArchiveFilePath))
						return;

					logFile.CopyTo(logArchiveFilePath);
				}

				//Clear out the current log file
				logFile.Open(FileMode.Truncate, FileAccess.Write, FileShare.Read).Close();
			}
			catch (UnauthorizedAccessException)
			{
				//Ignore access exceptions, sometimes indicative of other processes accessing file
			}
			catch (IOException)
			{
				//Ignore IO exceptions may be caused if logs being written to at same time.
			}
		}

	}
}
