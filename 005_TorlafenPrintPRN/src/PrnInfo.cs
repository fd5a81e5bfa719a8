/*
 * Pairs an embedded print file's name, relative to the resource folder PrnPrint searches, with its
 * print size.
 */
namespace Torlafen.Print.PRN
{
    public class PrnInfo
    {
        public PrnInfo(string resourcePath, PrintSize size)
        {
            RelativePath = resourcePath;
            Size = size;
        }

        public string RelativePath { get; }
        public PrintSize Size { get; }
    }
}
