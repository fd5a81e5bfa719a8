/*
 * Writes single "timestamp;source;message" lines to a shared log file. It opens, appends and
 * closes the file on every call, so other processes can write to the same file in turn. A write is
 * retried up to six times with 10 ms pauses on IOException. After the sixth failure the line is
 * silently lost. Create validates the path and makes the directory before returning an instance.
 */
using System.IO;
using System.Threading;

namespace Torlafen.Common.Logging
{
    public class MultiAccessTracer
    {
        private MultiAccessTracer(string sourceName, string logPath)
        {
            SourceName = sourceName;
            LogPath = logPath;
        }

        public string SourceName { get; }

        public string LogPath { get; }

        public void Info(string message)
        {
            var attempts = 6;
            while (attempts-- > 0)
            {
                try
                {
                    using (FileStream file = File.Open(LogPath, FileMode.Append, FileAccess.Write))
                    using (StreamWriter sw = new StreamWriter(file))
                    {
                        sw.WriteLine($"{System.DateTime.Now:MM/dd HH:mm:ss.fffffff};{SourceName};{message}");
                        // Leaves the retry loop after a successful write; the using blocks still
                        // close the writer and file.
                        break;
                    }
                }
                catch (IOException)
                {
                    Thread.Sleep(10);
                }
            }
        }

        public static MultiAccessTracer Create(string sourceName, string logPath)
        {
            // ensure the file will be used for logging
            string ext = Path.GetExtension(logPath);
            // Only an exact ".log" extension is accepted.
            if (ext != ".log")
                throw new System.ArgumentException(@"Log file must be a .log extension: " + ext, "logPath");

            // ensure the directory exists
            string path = Path.GetDirectoryName(logPath);
            if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch
                {
                    //NAF
                    throw;
                }
            }

            return new MultiAccessTracer(sourceName, logPath);
        }
    }
}
