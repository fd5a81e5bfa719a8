/*
 * Reasons a byte or packet parser returns in place of a value.
 */
namespace Torlafen.Print.StatusParsing
{
    public enum ByteReadingIssues
    {
        ResourceLocked,
        NoStatusFound,
        ReadFailed,
        IncorrectSize,
        RecordTypeMismatch,
        ValidationFailed
    }
}
