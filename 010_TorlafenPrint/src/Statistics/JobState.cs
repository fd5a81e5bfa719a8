namespace Torlafen.Print.Statistics
{
    /// <summary>
    /// Where a print job stands, read from its spooler status.
    /// </summary>
    public enum JobState
    {
        Queued,
        Printing,
        Finished,
        Cancelled
    }
}
