/*
 * Print job that adds a running CMYK spit total to the base page and time counts, growing it from
 * deltas and merged jobs.
 */
using System;
using Torlafen.Print.CustomPrintQueue;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Statistics
{
    /// <summary>
    /// A job containing CMYK information.
    /// </summary>
    public class CmykPrintJob : PrintJob
    {
        public CmykValues SpitCount { get; private set; } = new CmykValues(0, 0, 0);

        public CmykPrintJob(string jobName, int jobIdentifier) : base(jobName, jobIdentifier) { }

        public CmykPrintJob()
        {
        }

        public CmykPrintJob(SynchPrintJob job) : base(job)
        {
        }

        public CmykPrintJob(int jobIdentifier, string jobName, int pageCount, TimeSpan timeElapsed, CmykValues spitCount) : base(jobIdentifier, jobName, pageCount, timeElapsed)
        {
            SpitCount = spitCount;
        }

        public CmykValues SpitsPerPage()
        {
            // Zero pages returns zeros instead of dividing by zero; otherwise the total is divided
            // by PageCount using CmykValues' division.
            if (PageCount == 0) return new CmykValues(0, 0, 0, 0);
            return SpitCount / PageCount;
        }

        public override void Combine(PrintJob job)
        {
            // Spits are added before calling the base, which raises JobUpdated, so handlers see
            // the new total; RecordUpdate follows the same order.
            if (job is CmykPrintJob cmykJob)
            {
                SpitCount += cmykJob.SpitCount;
            }
            base.Combine(job);
        }

        public override void RecordUpdate(PrintJobDelta delta)
        {
            if (delta is CmykJobDelta jobDelta)
            {
                SpitCount += jobDelta.CmykDelta;
            }
            base.RecordUpdate(delta);
        }
    }
}
