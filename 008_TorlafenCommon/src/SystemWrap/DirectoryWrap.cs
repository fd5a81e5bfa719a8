/*
 * Implements IDirectory by forwarding each call unchanged to the static System.IO.Directory
 * methods. Callers can then depend on IDirectory instead of the static class.
 */
using System.Collections.Generic;
using System.IO;

namespace Torlafen.Common.SystemWrap
{
    public class DirectoryWrap : IDirectory
    {
        public void CreateDirectory(string path) => Directory.CreateDirectory(path);

        /// <summary>
        /// Without the recursive flag, Directory.Delete throws IOException when the directory is
        /// not empty.
        /// </summary>
        public void Delete(string path) => Directory.Delete(path);

        public void Delete(string path, bool recursive) => Directory.Delete(path, recursive);

        /// <summary>
        /// The Enumerate overloads yield paths lazily as the caller iterates, while the Get
        /// overloads build the full array before returning.
        /// </summary>
        public IEnumerable<string> EnumerateDirectories(string path) => Directory.EnumerateDirectories(path);

        /// <summary>
        /// searchOptions is passed as Directory's search pattern string, for example "*.bin", not
        /// as a SearchOption value.
        /// </summary>
        public IEnumerable<string> EnumerateDirectories(string path, string searchOptions) => Directory.EnumerateDirectories(path, searchOptions);

        public IEnumerable<string> EnumerateFiles(string path) => Directory.EnumerateFiles(path);

        public IEnumerable<string> EnumerateFiles(string path, string searchOptions) => Directory.EnumerateFiles(path, searchOptions);

        public bool Exists(string path) => Directory.Exists(path);

        public string GetCurrentDirectory() => Directory.GetCurrentDirectory();

        public string[] GetDirectories(string path) => Directory.GetDirectories(path);

        public string[] GetDirectories(string path, string searchOptions) => Directory.GetDirectories(path, searchOptions);

        public string[] GetFiles(string path) => Directory.GetFiles(path);

        public string[] GetFiles(string path, string searchOptions) => Directory.GetFiles(path, searchOptions);

        public void Move(string sourceDirName, string destDirName) => Directory.Move(sourceDirName, destDirName);

        public void SetCurrentDirectory(string path) => Directory.SetCurrentDirectory(path);
    }
}
