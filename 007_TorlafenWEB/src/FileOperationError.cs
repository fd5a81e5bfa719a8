/*
 * None is zero, so a default value means no error.
 */
namespace Torlafen.WEB
{
    public enum FileOperationError
    {
        None = 0,
        MissingConnection,
        Unknown,
        Cancelled,
        NoConnection
    }
}
