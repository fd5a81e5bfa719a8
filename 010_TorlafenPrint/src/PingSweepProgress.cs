/*
 * Immutable snapshot of an address scan: how many addresses there are in total and how many are
 * processed.
 */
namespace Torlafen.Print
{
    public class PingSweepProgress
    {
        public int TotalAddresses { get; }
        public int ProcessedAddresses { get; }

        internal  PingSweepProgress(int total, int processed)
        {
            this.TotalAddresses = total;
            this.ProcessedAddresses = processed;
        }
    }
}
