/*
 * Reacts to a printer's eat data state, read from status through a contract, by cancelling all
 * jobs in the associated print queue once per episode. A static switch shared by every generic
 * instance decides whether status updates trigger the cancel automatically. TryCancelJobs can also
 * be called directly. HasEatenData latches after one attempt and is cleared by a later status
 * update once the bit drops or the printer goes offline.
 */
using System;

using Torlafen.Common.Logging;
using Torlafen.Print.Utilities;
using Torlafen.Print.Printers;
using Torlafen.Print.PrinterDefinitions;

namespace Torlafen.Print.Modules.EatDataMode
{
    public static class EatDataModule
    {
        public static void SetAutomaticallyCancelJobs(bool enabled)
        {
            TracerST.Instance.Info($"Eat Data Module: Setting Automatically Cancel Jobs [Value: {enabled}]");
            AutomaticallyCancelJobs = enabled;
        }
        /// <summary>
        /// Defaults to false, so automatic cancelling stays off until
        /// SetAutomaticallyCancelJobs(true) is called.
        /// </summary>
        public static bool AutomaticallyCancelJobs { get; private set; }
    }

    public class EatDataModule<TStatus> : CachedStateModule<TStatus, IPrinterCommand>, IEatDataModule where TStatus : struct
    {
        public EatDataModule(
                IManagedInterface<TStatus, IPrinterCommand> printer,
                IEatDataContract<TStatus> contract,
                PrintQueueMonitor printQueue,
                ITrace trace) : base(printer, trace)
        {
            this.Contract       = contract;
            this.PrintQueue     = printQueue;
            // This subscription drives both the reset and the automatic cancel on each status
            // update.
            printer.StatusUpdated += this.Printer_StateCacheUpdated;
        }
        public IEatDataContract<TStatus> Contract { get; }
        public bool                      HasEatenData    { get; set; } = false;
        public PrintQueueMonitor         PrintQueue      { get; }

        /// <summary>
        /// Any nonzero eat data byte from the contract counts as set.
        /// </summary>
        public bool EatDataBitSet => this.Contract.EatDataByte(this.GetStatus()) != 0;

        public void TryCancelJobs()
        {
            if (!this.EatDataBitSet || this.HasEatenData)
            {
                return;
            }

            // Latched before the queue check, so a missing queue still counts as handled and no
            // retry happens until the latch is reset.
            this.HasEatenData = true;

            if (this.PrintQueue.Behavior == null)
            {
                this.Trace.Info("Printer is in eat data mode but there is no print queue associated.");
                return;
            }

            this.Trace.Info("Printer is in eat data mode. Cancelling all jobs");
            this.PrintQueue.Behavior.QueueController.CancelAllJobs();
        }

        private void Printer_StateCacheUpdated(object sender, EventArgs e)
        {
            // Reset is checked first, so going offline clears the latch even while the bit is
            // still set.
            if ((!this.EatDataBitSet && this.HasEatenData) || !this.Printer.IsOnline)
            {
                this.Trace.Info($"Reset Eat Data Mode. [Online: {this.Printer.IsOnline}] [Bit: {this.EatDataBitSet}]");
                this.HasEatenData = false;
            }
            else if (this.EatDataBitSet && !this.HasEatenData && EatDataModule.AutomaticallyCancelJobs)
            {
                this.TryCancelJobs();
            }
        }
    }
}
