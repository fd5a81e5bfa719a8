/*
 * Obsolete IDirectory test double that fakes a folder's contents from its path text. The path's
 * dot-separated segments after the first become jpg file names, and a path counts as existing only
 * if it contains the word Directory. Most other members throw NotImplementedException, while
 * CreateDirectory and SetCurrentDirectory do nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Torlafen.Common.SystemWrap {
    [System.Obsolete("Use FakeDirectory")]
    class MockDirectoryWrapper:IDirectory {
        /// <summary>
        /// Splits on every dot in the whole path and drops the first segment. "Directory.1.2" gives
        /// File1.jpg and File2.jpg, and a path with no dot gives an empty array.
        /// </summary>
        public static string[] CreateListOfFilesFromDelimitedNumbers(string directory) {
            var files = directory
                .Split(new char[] { '.' })
                .Skip(1) //Remove Directory Name
                .Select(d => "File" + d + ".jpg")
                .ToArray();
            return files;
        }

        #region Mock Methods
        public void CreateDirectory(string path)
        { }

        public void Delete(string path)
        {
            throw new System.NotImplementedException();
        }

        public void Delete(string path, bool recursive)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerable<string> EnumerateDirectories(string path)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerable<string> EnumerateDirectories(string path, string searchOptions)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerable<string> EnumerateFiles(string path)
        {
            throw new System.NotImplementedException();
        }

        public IEnumerable<string> EnumerateFiles(string path, string searchOptions)
        {
            throw new System.NotImplementedException();
        }

        public bool Exists(string path)
        {
            // Case-sensitive substring test; no other path is reported as existing.
            return path.Contains("Directory");
        }

        public string GetCurrentDirectory()
        {
            // Reports an empty current directory; SetCurrentDirectory does not change it.
            return string.Empty;
        }

        public string[] GetDirectories(string path)
        {
            throw new System.NotImplementedException();
        }

        public string[] GetDirectories(string path, string searchOptions)
        {
            throw new System.NotImplementedException();
        }

        public string[] GetFiles(string path)
        {
            // Only this overload fakes results; the overload taking search options throws.
            return CreateListOfFilesFromDelimitedNumbers(path);
        }

        public string[] GetFiles(string path, string searchOptions)
        {
            throw new System.NotImplementedException();
        }

        public void Move(string sourceDirName, string destDirName)
        {
            throw new System.NotImplementedException();
        }

        public void SetCurrentDirectory(string path)
        { }
        #endregion
    }
}
