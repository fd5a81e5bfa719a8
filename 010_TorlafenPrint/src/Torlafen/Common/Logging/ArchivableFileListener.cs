using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;

namespace Torlafen.Common.Logging
{
    internal class ArchivableFileListener : DelimitedListTraceListener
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

            // try to create the directory if it does not exist already
            try
            {
                if (!Directory.Exists(LogDirectory))
                {
                    Directory.CreateDirectory(LogDirectory);
                }
            }
            catch { }
        }

        public string LogFileName { get; set; }

        private string LogPath { get; }

        private string LogDirectory { get; }

        private bool ZipArchive { get; }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            WriteLine(string.Format("{0:MM/dd HH:mm:ss.fffffff}; {1}; {2}; {3}", DateTime.Now, source, eventType.ToString(), message));
        }

        public override void WriteLine(string message)
        {
            lock (LogLock)
            {
                // open attempts to append to the end of the existing file.
                FileInfo info = new FileInfo(LogPath);
                if (!info.Exists)
                {
                    info.Create().Close();
                    info.Refresh(); //Ensure Info knows the file exists
                }

                // Check if the file has reached max length.
                // If so - archive the log file and proceed.
                if (info.Length / 1024 > MaxLength)
                {
                    this.Close(); // closes the underlying stream.
                    ArchiveLogFile(info);
                }

                try
                {
                    base.WriteLine(message);
                }
                catch (Exception e)
                {
                    // Swallow it.
                }
            }
        }

        private void ArchiveLogFile(FileInfo logFile)
        {
            try
            {
                DateTime now = DateTime.Now;

                // archive and zip file
                string invariantConvertedDate =
                    now.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace('/', '-').Replace(':', ';');

                var endArchiveLocation = Path.Combine(LogDirectory, invariantConvertedDate);
                if(ZipArchive)
                {
                    endArchiveLocation += ".zip";
                    if (File.Exists(endArchiveLocation)) return;
                    using (ZipArchive archive = ZipFile.Open(endArchiveLocation,
                        ZipArchiveMode.Create))
                    {
                        archive.CreateEntryFromFile(logFile.FullName, logFile.Name);
                    }
                }
                else
                {
                    endArchiveLocation += ".log";
                    logFile.CopyTo(endArchiveLocation);
                }

                // start a new file.
                FileStream writer = logFile.Open(FileMode.Truncate, FileAccess.Write, FileShare.Read);
                writer.Close();
            }
            catch (UnauthorizedAccessException)
            {
                // This is bad. But we don't want to die just for logging.
            }
            catch (System.IO.IOException)
            {
                // We likely hit this because the file is already created, (but the process appears to be closed)
                // likely from a concurrent call.
            }
        }
    }
}
