/*
 * Stages of an extraction: Start comes first, then Extracting, which carries the package size.
 */
namespace Torlafen.WEB
{
    public enum ExtractProgressEvents
    {
        Start,
        Extracting,
        EntryProgress,
        Success,
        Cancel,
        Failure
    }
}
