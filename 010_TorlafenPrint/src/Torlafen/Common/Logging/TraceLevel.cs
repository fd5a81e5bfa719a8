/*
 * Five severities, most severe first; within this namespace it shadows
 * System.Diagnostics.TraceLevel.
 */
namespace Torlafen.Common.Logging
{
    public enum TraceLevel
    {
        Critical,
        Error,
        Warning,
        Information,
        Verbose
    }
}
