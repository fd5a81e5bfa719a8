/*
 * Creates a directory only when it is missing and deletes one with all its contents only when it
 * exists, so repeating either call has no further effect.
 */
using System.IO;

namespace Torlafen.FileSystem
{
    public static class MyDirectory
    {
        public static void EnsureDirectoryExists(string path)
        {
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Removes the directory with all it holds.
        /// </summary>
        public static void CleanupDirectory(string path)
        {
            if (Directory.Exists(path)) Directory.Delete(path, true);
        }
    }
}
