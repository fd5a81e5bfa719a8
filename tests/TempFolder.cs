/*
 * Gives each test its own directory under the temp path, writes text files into it by relative
 * path, and deletes the tree on dispose.
 */
using System;
using System.IO;

namespace Torlafen.Tests
{
    /// <summary>A fresh folder under the temp path, removed on dispose.</summary>
    public sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "torlafen-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public string File(string relative, string content)
        {
            var full = System.IO.Path.Combine(Path, relative);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(full));
            System.IO.File.WriteAllText(full, content);
            return full;
        }

        public void Dispose()
        {
            // An IOException, such as one from a file still open, is ignored so that cleanup never
            // fails a test.
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
