/*
 * Pages printed and time passed between two printer snapshots; ToString gives text like
 * "+Prints=3, +Time0:01:05" for three pages over 65 seconds.
 */
using System;

namespace Torlafen.Print.Statistics
{
    public class PrintJobDelta
    {
        public PrintJobDelta(int printsDelta, TimeSpan timeDelta)
        {
            PrintsDelta = printsDelta;
            TimeDelta = timeDelta;
        }

        public int PrintsDelta { get; }

        public TimeSpan TimeDelta { get; }

        public override string ToString()
        {
            return string.Format("+Prints={0}, +Time{1:g}", PrintsDelta, TimeDelta);
        }
    }
}
