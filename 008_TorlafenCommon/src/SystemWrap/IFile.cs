/*
 * Puts System.IO.File's static operations behind an interface, so file access can be routed to
 * another implementation. Members that return a Stream or TextReader hand an open object to the
 * caller, who must dispose it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Torlafen.Common.SystemWrap
{
    internal interface IFile
    {
        void Copy(String sourceFileName, String destFileName);
        Stream Create(String path);
        void Delete(String path);
        Boolean Exists(String path);
        DateTime GetLastWriteTime(String path);
        void Move(String sourceFileName, String destFileName);
        /// <summary>
        /// The FileMode argument decides at open time whether the file is created, truncated or
        /// appended to.
        /// </summary>
        Stream Open(String path, FileMode fileMode);
        Stream OpenRead(String path);
        TextReader OpenText(String path);
        Stream OpenWrite(String path);
        Byte[] ReadAllBytes(String path);
        String[] ReadAllLines(String path);
        String ReadAllText(String path);
        IEnumerable<String> ReadLines(String path);
        void WriteAllBytes(String path, Byte[] bytes);
        void WriteAllLines(String path, String[] contents);
        void WriteAllText(String path, String contents);
    }
}
