/*
 * No-op IDirectory for tests: every path is reported as existing, every listing is empty, and
 * create, delete, move and current-directory changes are ignored.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Common.SystemWrap {
    class FakeDirectory : IDirectory {
        public void CreateDirectory(string path) { }

        public void Delete(string path) { }

        public void Delete(string path, bool recursive) { }

        public IEnumerable<string> EnumerateDirectories(string path) {
            return Enumerable.Empty<string>();
        }

        public IEnumerable<string> EnumerateDirectories(string path, string searchOptions) {
            return Enumerable.Empty<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path) {
           return Enumerable.Empty<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path, string searchOptions) {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// True for any path, including null or empty, so code that checks before acting always
        /// goes ahead.
        /// </summary>
        public bool Exists(string path) {
            return true;
        }

        public string GetCurrentDirectory() {
            // Always an empty string; SetCurrentDirectory does not change it.
            return string.Empty;
        }

        public string[] GetDirectories(string path) {
            // Array methods return new zero-length arrays rather than null, so callers can loop
            // over the result without checking it.
            return Enumerable.Empty<string>().ToArray();
        }

        public string[] GetDirectories(string path, string searchOptions) {
            return Enumerable.Empty<string>().ToArray();
        }

        public string[] GetFiles(string path) {
            return Enumerable.Empty<string>().ToArray();
        }

        public string[] GetFiles(string path, string searchOptions) {
            return Enumerable.Empty<string>().ToArray();
        }

        public void Move(string sourceDirName, string destDirName) { }

        public void SetCurrentDirectory(string path) { }
    }
}
