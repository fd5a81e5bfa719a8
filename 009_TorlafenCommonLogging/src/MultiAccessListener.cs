/*
 * Trace listener that opens the log file in append mode for each write and closes it right after.
 * This way several writers, including other processes, can share one file. Opening is tried up to
 * six times, 10 ms apart, when an IOException occurs. If every attempt fails, the message is
 * dropped without an error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Torlafen.Common.Logging
{
    public class MultiAccessListener : TraceListener
    {
        public MultiAccessListener(string logPath)
        {
            LogPath = logPath;
        }

        public string LogPath { get; }

        public override void Write(string message)
        {
            var file = OpenFile();
            if (file == null)
                return;

            using (file)
            using (StreamWriter sw = new StreamWriter(file))
            {
                sw.Write(message);
            }
        }

        public override void WriteLine(string message)
        {
            var file = OpenFile();
            if (file == null)
                return;

            using (file)
            using (StreamWriter sw = new StreamWriter(file))
            {
                sw.WriteLine(message);
            }
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // Event lines carry timestamp, source, process id, event type and message, separated
            // by semicolons.
            WriteLine($"{eventCache.DateTime:MM/dd HH:mm:ss.fffffff}; {source}; {eventCache.ProcessId}; {eventType}; {message}");
        }

        private FileStream OpenFile()
        {
            var attempts = 6;

            // Post-decrement from 6 gives exactly six tries, at counts 5 down to 0.
            while (attempts-- > 0)
            {
                try
                {
                    return File.Open(LogPath, FileMode.Append, FileAccess.Write);
                }
                catch (IOException)
                {
                    // Short pause so another holder of the file can finish before the next
                    // attempt.
                    Thread.Sleep(10);
                    //continue
                }
            }

            // Callers treat null as "skip this message".
            return null;
        }

        #region Static Methods
        public static MultiAccessListener Create(string logPath)
        {
            // ensure the file will be used for logging
            string ext = Path.GetExtension(logPath);
            // The comparison is exact and case-sensitive, so ".LOG", or a path with no extension,
            // throws.
            if (ext != ".log")
                throw new ArgumentException("Log file must be a .log extension: " + ext, "logPath");

            // ensure the directory exists
            string path = Path.GetDirectoryName(logPath);
            // A bare file name has an empty directory part and uses the current directory, so
            // nothing is created.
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

            return new MultiAccessListener(logPath);
        }
        #endregion Static Methods
    }
}
