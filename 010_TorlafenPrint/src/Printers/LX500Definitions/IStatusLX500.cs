/*
 * Combines status interfaces into one LX500 view and adds typed error, skip-count, system-mode,
 * media and system-status properties.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Printers.LX500Definitions
{
    internal interface IStatusLX500 :
        IAlignmentStatus,
        IEdgeScanStatus,
        ICartridgeStatus,
        IDeviceInfoStatus,
        IFeedBehaviorDefinitions,
        IHC11Status,
        ILabelFeedStatus,
        IRfidStatus,
        ISTM32Status,
        IStockFeedStatus,
        IUsbSerialStatus
    {

        /// <summary>
        /// Typed as ErrorFlagsLX500 under the same ErrorFlags name the IP60 interface uses.
        /// </summary>
        ErrorFlagsLX500 ErrorFlags { get; }

        InvisibleValue<int> InvisibleSkipCount { get; }

        SystemModeFlags LX500SystemMode { get; }

        MediaStatus MediaStatus { get; }

        SystemStatus_LX500 SystemStatus { get; }
    }
}
