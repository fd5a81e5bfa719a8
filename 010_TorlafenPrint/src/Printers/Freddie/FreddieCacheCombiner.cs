/*
 * Gathers five state caches and republishes a combined status from them. A handler on each source
 * cache builds a FreddieCombinedStatus from the current StatusA, StatusB and software settings
 * values and pushes it into CombinedCache, so readers of the combined cache get all three
 * together. The two scan dump caches also trigger this rebuild, although their contents are not
 * part of the combined status.
 */
using Torlafen.Print.Cache;
using Torlafen.Print.PrinterDefinitions.Freddie;

namespace Torlafen.Print.Printers.Freddie
{
    public class FreddieCacheCombiner
    {
        public FreddieCacheCombiner()
        {
            StatusACache = new StateCache<FreddieStatusA>(true);
            StatusBCache = new StateCache<FreddieStatusB>(true);
            SoftwareSettingsCache = new StateCache<FreddieSoftwareSettings>(false);
            ScanDumpCache = new StateCache<ScanDump>(false);
            ScanCalibrationDumpCache = new StateCache<ScanCalibrationDump>(false);

            // Seeded with default StatusA and StatusB values and fresh settings, so CombinedCache
            // holds a value before any source cache is updated.
            CombinedCache = new StateCache<FreddieCombinedStatus>(new FreddieCombinedStatus(default(FreddieStatusA), default(FreddieStatusB), new FreddieSoftwareSettings()), false);

            // Subscriptions are made only after every cache exists, because each handler reads
            // three of them.
            StatusACache.ValueUpdated += StatusACache_ValueUpdated;
            StatusBCache.ValueUpdated += StatusBCache_ValueUpdated;
            SoftwareSettingsCache.ValueUpdated += SoftwareSettingsCache_ValueUpdated;
            ScanDumpCache.ValueUpdated += ScanDumpCache_ValueUpdated;
            ScanCalibrationDumpCache.ValueUpdated += ScanCalibrationDumpCache_ValueUpdated;
        }

        public StateCache<FreddieStatusA> StatusACache { get; }
        public StateCache<FreddieStatusB> StatusBCache { get; }
        public StateCache<FreddieSoftwareSettings> SoftwareSettingsCache { get; }
        public StateCache<ScanDump> ScanDumpCache { get; }
        public StateCache<ScanCalibrationDump> ScanCalibrationDumpCache { get; }

        public StateCache<FreddieCombinedStatus> CombinedCache { get; }

        private void OnCacheUpdated()
        {
            // Reads the Value of all three source caches, not just the one that changed, so each
            // update produces a complete snapshot.
            var status = new FreddieCombinedStatus(StatusACache.Value, StatusBCache.Value, SoftwareSettingsCache.Value);
            CombinedCache.Update(status);
        }

        private void ScanCalibrationDumpCache_ValueUpdated(object sender, ScanCalibrationDump e)
        {
            OnCacheUpdated();
        }

        private void ScanDumpCache_ValueUpdated(object sender, ScanDump e)
        {
            OnCacheUpdated();
        }

        private void SoftwareSettingsCache_ValueUpdated(object sender, FreddieSoftwareSettings e)
        {
            OnCacheUpdated();
        }

        private void StatusACache_ValueUpdated(object sender, FreddieStatusA e)
        {
            OnCacheUpdated();
        }

        private void StatusBCache_ValueUpdated(object sender, FreddieStatusB e)
        {
            OnCacheUpdated();
        }
    }
}
