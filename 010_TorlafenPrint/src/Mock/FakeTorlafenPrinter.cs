/*
 * Stands in for a whole printer. It holds a name, an interaction interface and a set of concrete
 * fake modules, and exposes each module both as its fake type, for tests to configure, and through
 * the module interface, for the code under test. A status update raises StatusChanged and then
 * defers to the interaction interface, unless BlockUpdateStatus is set.
 */
namespace Torlafen.Print.Mock
{
    using System;
    using System.Threading.Tasks;
    using Torlafen.Print.Connection;
    using Torlafen.Print.CustomPrintQueue;
    using Torlafen.Print.DeviceInterface;
    using Torlafen.Print.Modules;
    using Torlafen.Print.Modules.Errors;
    using Torlafen.Print.OEM;
    using Torlafen.Print.Printers;

    public class FakeTorlafenPrinter : ITorlafenPrinter
    {
        public FakeTorlafenPrinter(string printerName, IInteractionInterface interactionInterface)
            : this(printerName, interactionInterface, string.Empty)
        { }

        /// <summary>
        /// The same interaction interface also serves as ReadInterface. Property initialisers run
        /// before this body, so Driver_Fake already exists. The two-argument constructor passes an
        /// empty driver name, which replaces the fake driver's own default.
        /// </summary>
        public FakeTorlafenPrinter(string printerName, IInteractionInterface interactionInterface, string driverName)
        {
            this.DeviceName = printerName;
            this.InteractionInterface = interactionInterface;
            this.FileSender = new DirectFileSender(interactionInterface);
            this.ReadInterface = interactionInterface;

            this.Driver_Fake.DriverName = driverName;
            this.CurrentState = SystemStatus.Idle;
        }

        public virtual IDeviceId DeviceEnum { get; set; } = TorlafenDevices.LX500.WrapId();

        public IInteractionInterface InteractionInterface { get; }

        public ISendFilesToPrinter FileSender { get; }

        public IConnectToDevice Connection { get; } = new FakeConnectionStrategy();

        public SystemStatus CurrentState { get; set; }

        public bool IsTracingEnabled { get; set; } = false;

        public event EventHandler? StatusChanged;

        public bool BlockUpdateStatus { get; set; }

        public string CodeName { get; }

        public string DeviceName { get; }

        public bool IsOnline { get; set; }

        public PrintQueueMonitor PrintQueue { get; }

        public IReadDevice ReadInterface { get; }

        public void Dispose()
        {
        }

        public override bool Equals(object? obj)
        {
            // A printer is equal only to a fake printer of exactly the same runtime type and
            // DeviceName, so a derived fake with the same name is not equal.
            if (obj is FakeTorlafenPrinter other)
            {
                return obj.GetType() == this.GetType() && this.DeviceName == other.DeviceName;
            }

            return false;
        }

        public virtual IPrinterProperties MiscProperties { get; } = new EmptyProperties();

        public bool UpdateStatus()
        {
            // Blocks on the Result of the async call.
            return this.UpdateStatusAsync().Result;
        }

        public Task<bool> UpdateStatusAsync()
        {
            // A blocked update returns false without raising StatusChanged or calling the
            // interaction interface.
            if (this.BlockUpdateStatus)
            {
                return Task.FromResult(false);
            }

            this.StatusChanged?.Invoke(this, new EventArgs());

            return this.InteractionInterface.UpdateStatusAsync();
        }

        /// <summary>
        /// Each fake module is created once, with the printer. The matching interface property
        /// below returns this same instance, so changes made through either are seen by both.
        /// </summary>
        [FakeModule("HC11 Settings")]
        public FakeCoreChip CoreFirmware_Fake { get; } = new FakeCoreChip();

        [FakeModule("Device Errors")]
        public FakeErrors DeviceErrors_Fake { get; } = new FakeErrors();

        [FakeModule("Device Info")]
        public FakeDeviceInfo DeviceInfo_Fake { get; } = new FakeDeviceInfo();

        [FakeModule("Driver Info")]
        public FakeDriverInfo Driver_Fake { get; } = new FakeDriverInfo();

        [FakeModule("Queue Controller")]
        public FakeQueueController QueueController_Fake { get; } = new FakeQueueController();

        [FakeModule("Usb Serial Settings")]
        public FakeUsbSerialNumber UsbSerialNumber_Fake { get; } = new FakeUsbSerialNumber();

        public ICoreChip CoreFirmware => this.CoreFirmware_Fake;

        public IDeviceErrors DeviceErrors => this.DeviceErrors_Fake;

        public IDeviceInfo DeviceInfo => this.DeviceInfo_Fake;

        public IDriverInfo Driver => this.Driver_Fake;

        public IFactoryDefaults FactoryDefaults { get; }

        public IArbitraryFlashPage FlashPage { get; }

        public IQueueController QueueController => this.QueueController_Fake;

        public IUsbSerialNumber UsbSerialNumber => this.UsbSerialNumber_Fake;
    }
}
