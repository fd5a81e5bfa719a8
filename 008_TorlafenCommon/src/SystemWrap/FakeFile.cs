/*
 * Provides an IFile with no disk behind it. Writes, copies, moves and deletes are discarded, and
 * reads return empty arrays, text or sequences. Each open or create returns a new empty
 * MemoryStream, so data written through one stream cannot be seen through another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Torlafen.Common.SystemWrap
{
  public class FakeFile : IFile
  {
    public void Copy(string sourceFileName, string destFileName) { }


    public Stream Create(string path) { return new MemoryStream(); }


    public void Delete(string path) { }


    /// <summary>
    /// Exists always reports true, so callers never take their missing-file branches.
    /// </summary>
    public bool Exists(string path) { return true; }


    /// <summary>
    /// Returns the current local time on each call, so the reported write time moves forward
    /// between calls.
    /// </summary>
    public DateTime GetLastWriteTime(string path) { return DateTime.Now; }


    public void Move(string sourceFileName, string destFileName) { }


    public Stream Open(string path, FileMode fileMode) { return new MemoryStream(); }


    public Stream OpenRead(string path) { return new MemoryStream(); }


    public TextReader OpenText(string path) { return new StreamReader(new MemoryStream()); }


    public Stream OpenWrite(string path) { return new MemoryStream(); }


    public byte[] ReadAllBytes(string path) { return Enumerable.Empty<byte>().ToArray(); }


    public string[] ReadAllLines(string path) { return Enumerable.Empty<string>().ToArray(); }


    public string ReadAllText(string path) { return ""; }


    public IEnumerable<string> ReadLines(string path) { return Enumerable.Empty<string>(); }


    public void WriteAllBytes(string path, byte[] bytes) { }


    public void WriteAllLines(string path, string[] contents) { }


    public void WriteAllText(string path, string contents) { }
  }
}
