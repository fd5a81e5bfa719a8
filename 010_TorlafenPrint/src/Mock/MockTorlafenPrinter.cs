/*
 * Stands in for a real printer so application code can run without hardware, and every status
 * query and wait returns at once and reports success. Tests drive it through its settable
 * properties and through the Hidden* status objects. UpdateStatus raises StatusChanged, and each
 * raise sets CanSendCommands to true. BlockUpdateStatus suppresses both the event and that side
 * effect. INI values live only in an in-memory dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Torlafen.Print;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;
using Torlafen.Print.Preflight;
using Torlafen.Print.Mock.Commands;
using Torlafen.Print.Mock.Status;
using Torlafen.Common.Ini;

namespace Torlafen.Print.Mock
{
    // Implementation of the InkjetPrinter system to be used when testing application level code.
    public class MockTorlafenPrinter : ITorlafenPrinter
    {
        public MockTorlafenPrinter(String printerName)
        {
            PrinterName = printerName;
            Connection = new MockPrinterConnection();
            // HiddenDeviceInfoStatus is already set here because property initializers run before
            // the constructor body, so DeviceInfo is built with the status that property exposes.
            DeviceInfo = new DeviceInfo(HiddenDeviceInfoStatus, new MockDeviceInfoCommands(), Connection);
            // CanSendCommands starts false and stays false until the first unblocked UpdateStatus
            // raises StatusChanged.
            CurrentState = SystemStatus.Idle;

            // When we change the status, assume we can talk to the printer.
            this.StatusChanged += (sender, args) => CanSendCommands = true;
        }

        // This is the status name to be returned when asking for the printer model.
        public string CodeName { get; set; } = "LX910";

        public IEnumerable<PrinterError> ErrorList { get; set; } = new List<PrinterError>();

        public MockDeviceInfoStatus HiddenDeviceInfoStatus { get; } = new MockDeviceInfoStatus();

        public MockHC11Status HiddenHC11Status { get; } = new MockHC11Status();

        public bool IsTracingEnabled { get; set; } = false;

        public PrinterModel ModelType { get; set; } = PrinterModel.LX500;

        // This records key value pairs for values we have set in the printer 
        // using the INI protocol.
        public Dictionary<IniValue, bool> IniValues { get; } = new Dictionary<IniValue, bool>();

        // This event is fired from the UpdateStatus call.
        public event EventHandler StatusChanged;

        
        // This member will block the status from updating, no events, no async. update calls.
        public bool BlockUpdateStatus { get; set; }

        // True, until some event tells us that we might be in trouble, and should check.
        public bool CanSendCommands { get; set; }

        public IPrinterConnection Connection { get; set; }

        // Mock object only, using original firmware.
        public CoreChip CoreFirmware { get; set; }

        public SystemStatus CurrentState { get; set; }

        public DeviceInfo DeviceInfo { get; }

        public DriverInfo Driver => new DriverInfo(DriverName, "");

        public string DriverName { get; set; }

        public bool HasErrors { get; set; }

        public bool LastStatusValid { get; set; }

        /// <summary>
        /// Always parsed from the same constant text, independent of the settable PID property.
        /// </summary>
        public RegistryId Pid => RegistryId.FromString("0000");

        public string PID { get; set; }

        public PrintModule Print { get; set; }

        public string PrinterName { get; set; }

        public IQueueController QueueController { get; set; }

        public UsbSerialNumber UsbSerialNumber { get; set; }

        /// <summary>
        /// The trace source is ignored and only the flag changes.
        /// </summary>
        public void EnableTracing(TraceSource source)
        {
            IsTracingEnabled = true;
        }

        public bool UpdateStatus()
        {
            // While blocked, no event fires, so CanSendCommands also stays unchanged.
            if (BlockUpdateStatus)
                return false;
            StatusChanged?.Invoke(this, new EventArgs());
            return true;
        }

        /// <summary>
        /// Ignores waitFor and the timeout, and reports success whether or not UpdateStatus was
        /// blocked.
        /// </summary>
        public bool WaitForStatus(SystemStatus waitFor, double millisecondTimeout = 5000)
        {
            // For this mock, we don't actually wait.
            UpdateStatus();
            return true;
        }

        public async Task<bool> WaitForStatusAsync(SystemStatus waitFor, double millisecondTimeout = 5000)
        {
            // For this mock, we don't actually wait.
            await Task.Delay(0);
            // Same as WaitForStatus. The zero delay completes at once, so the update runs on the
            // caller's thread before the task is returned.
            UpdateStatus();
            return true;
        }

        public override bool Equals(object obj)
        {
            var printer = obj as MockTorlafenPrinter;
            // Two mocks are equal when their exact runtime types match and their printer names are
            // equal; all other state is ignored.
            return printer != null &&
                   obj.GetType() == GetType() &&
                   PrinterName == printer.PrinterName;
        }

        public bool GetIniValue(IniValue key)
        {
            // Reading a key that was never passed to SetIniValue throws KeyNotFoundException.
            return IniValues[key];
        }
        public void SetIniValue(IniValue key, bool value)
        {
            IniValues[key] = value;
        }

        public override int GetHashCode()
        {
            // Hashes only PrinterName, matching Equals so that equal mocks hash alike.
            return -837603044 + EqualityComparer<string>.Default.GetHashCode(PrinterName);
        }
    }
}
