/*
 * Each interface marks one printer capability and exposes that capability's module through a
 * single property. Most extend IInteractDevice. The print-head, alignment and RFID interfaces
 * extend ITorlafenPrinter, and the ink interfaces reach it through IHavePrintHead. Several require
 * other capabilities, so implementing one of them obliges the class to implement the others as
 * well.
 */
using Optional;
using Torlafen.Print.PrinterDefinitions;
using Torlafen.Print.Connection.Commands;
using Torlafen.Print.Connection.Status;
using Torlafen.Print.Printers;
using Torlafen.Print.DeviceInterface.StatusCache;
using Torlafen.Print.Connection;
using Torlafen.Print.DeviceInterface.DataViews;
using Torlafen.Print.Modules.Errors;
using Torlafen.Print.DeviceInterface;
using Torlafen.Print.Modules.Ribbon;

namespace Torlafen.Print.Modules
{
    public interface IHavePrintHead : ITorlafenPrinter
    {
        IPrintHead PrintHead { get; }
    }
    /// <summary>
    /// IHaveInkCartridge extends IHavePrintHead, so a device with an ink cartridge must also expose
    /// PrintHead.
    /// </summary>
    public interface IHaveInkCartridge : IHavePrintHead
    {
        IInkCartridge CartridgeInfo { get; }
    }
    public interface IHaveCutCounter : IInteractDevice
    {
        ICutCounter CutCounter { get; }
    }

    public interface IHaveDeviceInfo : IInteractDevice
    {
        IDeviceInfo DeviceInfo { get; }
    }

    public interface IHaveFactoryDefaults : IInteractDevice
    {
        IFactoryDefaults FactoryDefaults { get; }
    }

    public interface IHaveFeedBehaviorSettings : IInteractDevice
    {
        IFeedBehaviorSettings FeedBehavior { get; }
    }

    public interface IHaveEdgeScan : IInteractDevice
    {
        IEdgeScan EdgeScan { get; }
    }

    /// <summary>
    /// This capability names its module FeedRateAdjustments, of type IFeedRateCalibration.
    /// </summary>
    public interface IHaveFrhh : IInteractDevice
    {
        IFeedRateCalibration FeedRateAdjustments { get; }
    }
    /// <summary>
    /// An alignment-capable device must also be IHaveSettableUsbSerial, IHaveDeviceInfo and
    /// IHaveErrors. An implementer therefore has to supply UsbSerialNumber, DeviceInfo and the
    /// IHaveErrors members alongside Alignment.
    /// </summary>
    public interface IHaveAlignment : ITorlafenPrinter, IHaveSettableUsbSerial, IHaveDeviceInfo, IHaveErrors
    {
        IAlignment Alignment { get; }
    }
    public interface IHaveContinuousFeed : IInteractDevice
    {
        IContinuousFeed ContinuousFeed { get; }
    }

    public interface IHaveCoreChip : IInteractDevice
    {
        ICoreChip CoreFirmware { get; }
    }

    /// <summary>
    /// This also extends IHavePrintHead, so a class that implements both this and IHaveInkCartridge
    /// has one PrintHead property that serves both.
    /// </summary>
    public interface IHaveInkBottleCartridge : IHavePrintHead
    {
        IInkBottleCartridge CartridgeAndBottleInfo { get; }
    }

    public interface IHaveInkLowValues : IInteractDevice
    {
        IInkLowValues LowInkSettings { get; }
    }
    public interface IHaveInterfaceChip : IInteractDevice
    {
        IInterfaceChip InterfaceFirmware { get; }
    }

    public interface IHaveLabelSensor : IInteractDevice
    {
        ILabelSensor LabelSensor { get; }
    }
    public interface IHaveLoopSensor : IInteractDevice
    {
        ILoopSensor LoopSensor { get; }
    }

    public interface IHaveLoopUnwinder : IInteractDevice
    {
        ILoopUnwinder LoopUnwinder { get; }
    }
    public interface IHavePaperChip : IInteractDevice
    {
        IPaperChipReader PaperChip { get; }
    }

    /// <summary>
    /// RFID support requires IHaveStockFeed, so any class that implements IHaveRfid must also
    /// provide StockFeed.
    /// </summary>
    public interface IHaveRfid : ITorlafenPrinter, IHaveStockFeed
    {
        IRfidModule RfidModule { get; }
    }

    public interface IHaveNetworkConnection : IInteractDevice
    {
        INetworkConnection NetworkSettings { get; }
    }

    /// <summary>
    /// Through IHaveDeviceInfo, production test support also requires the DeviceInfo module.
    /// </summary>
    public interface IHaveProductionTests : IInteractDevice, IHaveDeviceInfo
    {
        IProductionTests Production { get; }
    }

    public interface IHaveSettableUsbSerial : IInteractDevice
    {
        IUsbSerialNumber UsbSerialNumber { get; }
    }

    public interface IHaveStockFeed : IInteractDevice
    {
        IStockFeed StockFeed { get; }
    }

    public interface IHaveVirtualButtons : IInteractDevice
    {
        IVirtualButtons VirtualButtons { get; }
    }

    public interface IHaveXyCutter : IInteractDevice
    {
        IXyCutter XyCutter { get; }
    }
}
