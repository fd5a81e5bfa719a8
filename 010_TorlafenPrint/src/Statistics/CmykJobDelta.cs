/*
 * Print job delta that also carries per-colour spit counts; ToString puts the CMYK values in front
 * of the base prints and time text.
 */
using System;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Statistics
{
    public class CmykJobDelta : PrintJobDelta
    {
        public CmykJobDelta(int printsDelta, TimeSpan timeDelta, CmykValues cmykDelta) : base(printsDelta, timeDelta)
        {
            CmykDelta = cmykDelta;
        }

        public CmykValues CmykDelta { get; }

        public override string ToString()
        {
            return string.Format("+CMYK={0}, {1}", CmykDelta, base.ToString());
        }
    }
}
