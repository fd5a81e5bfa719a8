/*
 * Combines many status interfaces into one IP60 view and adds typed error, media, system-mode and
 * system-status properties.
 */
namespace Torlafen.Print.Printers.IP60Definitions
{
    using Torlafen.Print.Connection;
    using Torlafen.Print.Connection.Status;
    using Torlafen.Print.Modules;
    using Torlafen.Print.PrinterDefinitions.IP60;

    internal interface IStatusIP60 :
        IAlignmentStatus,
        IEdgeScanStatus,
        ICartridgeStatus,
        IContinuousFeedStatus,
        IDeviceInfoStatus,
        IFrhhStatus,
        IHC11Status,
        ILoopUnwinderStatus,
        IPaperChipStatus,
        IProductionStatus,
        ISTM32Status,
        IStockFeedStatus,
        IUsbSerialStatus
    {
        /// <summary>
        /// These names bind to the enums in the IP60Definitions namespace before any same-named
        /// type from the using directives.
        /// </summary>
        ErrorFlags ErrorFlags { get; }

        MediaStatus MediaStatus { get; }

        SystemModeFlags SystemModeIP60 { get; }

        SystemStatus_IP60 SystemStatus { get; }
    }
}
