/*
 * Tests the logging classes. Tracer writes through a TraceSource into an ArchivableFileListener
 * whose file rolls into a zip under "Archive". MultiAccessTracer appends one line per message. Two
 * message types are checked for how they format.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Torlafen.Common.Logging;
using Xunit;

namespace Torlafen.Tests.Logging
{
    public class LoggingTests
    {
        [Fact]
        public void TracerWritesThroughItsSourceIntoAFileThatRollsIntoItsZipArchive()
        {
            using var folder = new TempFolder();
            // With MaxLength at 1, the 2500-character message alone is over the limit; the asserts
            // expect it archived and only the later message left in app.log.
            var listener = new ArchivableFileListener(folder.Path, "app.log", true) { MaxLength = 1 };
            var source = new TraceSource("LoggingTests", SourceLevels.All);
            // Clearing removes the default listener, so output goes only to the file listener.
            source.Listeners.Clear();
            source.Listeners.Add(listener);
            var tracer = new Tracer();
            tracer.AssociateSource(source);

            tracer.Info(new string('a', 2500));
            listener.Flush();
            tracer.Warning("after roll");
            listener.Flush();
            listener.Close();

            // Single fails unless exactly one zip was written.
            var archive = Directory.GetFiles(Path.Combine(folder.Path, "Archive"), "*.zip").Single();
            using (var zip = ZipFile.OpenRead(archive))
            using (var reader = new StreamReader(zip.GetEntry("app.log").Open()))
            {
                Assert.Contains(new string('a', 2500), reader.ReadToEnd());
            }
            var current = File.ReadAllText(Path.Combine(folder.Path, "app.log"));
            Assert.Contains("after roll", current);
            // No run of 'a' characters may stay in the live file after the roll.
            Assert.DoesNotContain("aaaa", current);
        }

        [Fact]
        public void MultiAccessTracerAppendsLinesOfItsSource()
        {
            using var folder = new TempFolder();
            var path = Path.Combine(folder.Path, "multi.log");

            var tracer = MultiAccessTracer.Create("Installer", path);
            tracer.Info("one");
            tracer.Info("two");

            var lines = File.ReadAllLines(path);
            // Each call adds one line, which ends with the source name and then the message,
            // separated by semicolons.
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(";Installer;two", lines[1]);

            // A bare file name has no directory to create.
            Assert.Equal("here.log", MultiAccessTracer.Create("Installer", "here.log").LogPath);
            Assert.Equal("here.log", MultiAccessListener.Create("here.log").LogPath);
        }

        [Fact]
        public void MessagesFormatTheirData()
        {
            // The null argument is printed as "null".
            Assert.Equal("[CHANGE] Speed Changed: 1 - null", new AssignMessage("Speed", 1, null).GetMessage());
            Assert.Contains("boom", ExceptionMessage.Handled(new System.InvalidOperationException("boom"), "while testing").GetMessage());
        }
    }
}
