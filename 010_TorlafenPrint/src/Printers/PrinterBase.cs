/*
 * Combines one state-and-interaction interface with a print queue monitor to form a printer
 * device. The constructor stores the interface under both roles and subscribes to its
 * StatusUpdated event, which is re-raised as StatusChanged with the printer as sender. Each status
 * update runs the base update, then refreshes the queue, and returns the base result. When the
 * queue is enabled, the device name comes from the queue; otherwise it comes from the base.
 */
using System;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.OEM;

namespace Torlafen.Print.Printers
{
    /// <summary>
    /// A DeviceBase object implementation that represents a printer object with its interaction interface, 
    /// usually with a printer compatible print queue. Can be used to observe its media, connectivity, printing state etc.
    /// Can be stored in collections.
    /// </summary>
    public class PrinterBase : DeviceBase
    {
        /// <summary>
        /// Initializes a new instance of the PrinterBase class. 
        /// The stateInterface is used as both the state interface and the interaction interface.
        /// </summary>
        /// <param name="stateInterface">The state interface object</param>
        /// <param name="printQueue">The printer's print queue object</param>
        /// <param name="deviceEnum">The device ID of the specific ODK enum member</param>
        /// <param name="trace">Logging object</param>
        public PrinterBase (IInteractionInterface stateInterface, PrintQueueMonitor printQueue, IDeviceId deviceEnum, ITrace trace) 
            : base (deviceEnum, stateInterface, trace)
        {
            this.StateInterface = stateInterface;
            // The same instance fills both roles, so interaction requests go to the object whose
            // state is read.
            this.InteractionInterface = stateInterface;
            this.FileSender = new DirectFileSender(stateInterface);
            this.PrintQueue = printQueue;

            // StatusChanged fires only through this subscription, and it runs on whichever thread
            // raises StatusUpdated.
            StateInterface.StatusUpdated += StateInterface_StatusUpdated;
        }

        /// <summary>
        /// An event that fires when an updated state element is available.
        /// </summary>
        public event EventHandler StatusChanged;

        /// <summary>
        /// A printer and print queue compatible identifier in a settable user friendly string format (used for example as printer selection dropdown list item)
        /// </summary>
        public override string DeviceName => PrintQueue.IsEnabled ? PrintQueue.GetQueueName () : base.DeviceName;

        /// <summary>
        /// The printer's print queue object
        /// </summary>
        public PrintQueueMonitor PrintQueue { get; }

        /// <summary>
        /// The printer's state interface object
        /// </summary>
        public IReadState StateInterface { get; }

        /// <summary>
        /// The printer's object that exposes interface that can be used to request a change in the device's state from the user.
        /// Set to the same object instance as the StateInterface property.
        /// </summary>
        public IInteractionInterface InteractionInterface { get; }

        public ISendFilesToPrinter FileSender { get; }

        /// <summary>
        /// Updates the printer status. Should contain the required I/O calls that make up a full device status update. 
        /// </summary>
        /// <returns>True if the update was completed without failing</returns>
        protected override async Task<bool> InnerUpdateStatusAsync ()
        {
            // Because of ConfigureAwait(false), the queue refresh below may run on a thread-pool
            // thread instead of the caller's context.
            var result = await base.InnerUpdateStatusAsync ().ConfigureAwait (false);
            // The queue is refreshed even when the base update returns false, but an exception
            // from the base skips the refresh.
            PrintQueue.Refresh ();
            // The return value reflects only the base update, not the refresh.
            return result;
        }

        /// <summary>
        /// The sender is replaced with this printer, and the EventArgs pass through unchanged.
        /// Nothing is raised when there are no subscribers.
        /// </summary>
        private void StateInterface_StatusUpdated (object sender, EventArgs e) => StatusChanged?.Invoke (this, e);
    }
}
