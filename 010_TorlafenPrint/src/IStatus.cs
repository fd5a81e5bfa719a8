/*
 * Defines one status interface per printer model. Each one combines IStatus with the capability
 * interfaces that model reports, then adds the model's own ErrorFlags, MediaStatus, SystemStatus
 * and system-mode members, typed from that model's namespace. Code that needs only one capability
 * can accept the narrow interface, such as IAlignmentStatus, and work with any model that inherits
 * it.
 */
using Torlafen.Print.Connection;
using Torlafen.Print.Connection.Status;

namespace Torlafen.Print {

    /// <summary>
    /// IP60 is the only model with IContinuousFeedStatus and the only one without ILabelFeedStatus;
    /// it shares IPaperChipStatus only with LX610.
    /// </summary>
    internal interface IStatusIP60 : IStatus, 
        IAlignmentStatus, 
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
        IUsbSerialStatus { 
        
        IP60.ErrorFlags ErrorFlags { get; }
        IP60.MediaStatus MediaStatus { get; }
        IP60.SystemModeFlags SystemModeIP60 { get; }
        IP60.SystemStatus SystemStatus { get; }
    }

    /// <summary>
    /// LX500 alone has IRfidStatus and InvisibleSkipCount, and it lacks IFrhhStatus,
    /// ILoopUnwinderStatus, IPaperChipStatus and IProductionStatus.
    /// </summary>
    internal interface IStatusLX500 : 
        IStatus, 
        IAlignmentStatus,
        ICartridgeStatus,
        IDeviceInfoStatus,
        IHC11Status, 
        ILabelFeedStatus,
        IRfidStatus,
        ISTM32Status,
        IStockFeedStatus,
        IUsbSerialStatus {

        LX500.ErrorFlags ErrorFlags { get; }
        InvisibleValue<int> InvisibleSkipCount { get; }
        LX500.SystemModeFlags LX500SystemMode { get; }
        LX500.MediaStatus MediaStatus { get; }
        LX500.SystemStatus SystemStatus { get; }
    }

    /// <summary>
    /// LX600 has the same capability list as LX610, except that it has no IPaperChipStatus and no
    /// IXyCutterStatus.
    /// </summary>
    internal interface IStatusLX600 : IStatus,
        IAlignmentStatus,
        ICartridgeStatus,
        IDeviceInfoStatus,
        IFrhhStatus,
        IHC11Status, 
        ILabelFeedStatus,
        ILoopUnwinderStatus,
        IProductionStatus,
        IStockFeedStatus,
        ISTM32Status,
        IUsbSerialStatus {

        LX600.SystemModeFlags SystemModeLX600 { get; }
        LX600.ErrorFlags ErrorFlags { get; }
        LX600.SystemStatus SystemStatus { get; }
        LX600.MediaStatus MediaStatus { get; }
    }

    /// <summary>
    /// LX610 is the only model that inherits IXyCutterStatus.
    /// </summary>
    internal interface IStatusLX610 : IStatus,
        IAlignmentStatus,
        ICartridgeStatus,
        IDeviceInfoStatus,
        IFrhhStatus,
        IHC11Status, 
        ILabelFeedStatus,
        ILoopUnwinderStatus, 
        IPaperChipStatus,
        IProductionStatus,
        IStockFeedStatus,
        ISTM32Status,
        IUsbSerialStatus,
        IXyCutterStatus {

        LX610.SystemModeFlags SystemModeLX610 { get; }
        LX610.ErrorFlags ErrorFlags { get; }
        LX610.SystemStatus SystemStatus { get; }
        LX610.MediaStatus MediaStatus { get; }

    }

    /// <summary>
    /// LX910 alone has ILoopSensorStatus; like LX500, it has no ILoopUnwinderStatus.
    /// </summary>
    internal interface IStatusLX910 : IStatus, 
        IAlignmentStatus,
        ICartridgeStatus,
        IDeviceInfoStatus,
        IFrhhStatus,
        IHC11Status, 
        ILabelFeedStatus,
        ILoopSensorStatus,
        IProductionStatus,
        ISTM32Status,
        IStockFeedStatus,
        IUsbSerialStatus {
        
        LX910.SystemModeFlags SystemModeLX910 { get; }
        LX910.ErrorFlags ErrorFlags { get; }
        LX910.SystemStatus SystemStatus { get; }
        LX910.MediaStatus MediaStatus { get; }
    }
}
