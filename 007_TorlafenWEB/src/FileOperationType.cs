/*
 * Names the three kinds of file operation: download, extract and copy.
 */
namespace Torlafen.WEB
{
    public enum FileOperationType
    {
        Download,
        Extract,
        Copy
    }
}
