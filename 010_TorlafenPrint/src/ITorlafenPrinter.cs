using Torlafen.Common.Logging;
using Torlafen.Print.Modules;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.Printers;
using Torlafen.Print.Connection;
using System;

namespace Torlafen.Print {
    public interface ITorlafenPrinter : IInteractDevice, IHaveSettableUsbSerial, IHaveDeviceInfo, IHaveErrors, IHaveArbitraryFlashPage, IHaveMiscProperties {
        /// <summary>
        /// If set to true it will block the Get Status functions for Polling.
        /// </summary>
        bool BlockUpdateStatus { get; set; }

        /// <summary>
        /// Application will have one instance of PrintQueueMonitor object for every connected printer.
        /// Grab it when possible and try not to instantiate separately.
        /// </summary>
        PrintQueueMonitor PrintQueue { get; }

        /// <summary>
        /// Sends print files straight to the printer through its interaction interface.
        /// </summary>
        ISendFilesToPrinter FileSender { get; }

        [Obsolete]
        event EventHandler StatusChanged;
    }
}
