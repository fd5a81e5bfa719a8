/*
 * Exposes the static System.IO.Directory operations as instance members of an interface, so code
 * written against IDirectory can be given any implementation, including one that never touches the
 * disk.
 */
using System.Collections.Generic;

namespace Torlafen.Common.SystemWrap
{
    internal interface IDirectory
    {
        void CreateDirectory(string path);
        void Delete(string path);
        void Delete(string path, bool recursive);
        IEnumerable<string> EnumerateDirectories(string path);
        /// <summary>
        /// Overloads with a second string argument match Directory's search-pattern overloads in
        /// type; that argument is a string, not the SearchOption enum.
        /// </summary>
        IEnumerable<string> EnumerateDirectories(string path, string searchOptions);
        IEnumerable<string> EnumerateFiles(string path);
        IEnumerable<string> EnumerateFiles(string path, string searchOptions);
        bool Exists(string path);
        string GetCurrentDirectory();
        string[] GetDirectories(string path);
        string[] GetDirectories(string path, string searchOptions);
        string[] GetFiles(string path);
        string[] GetFiles(string path, string searchOptions);
        void Move(string sourceDirName, string destDirName);
        void SetCurrentDirectory(string path);
    }
}
