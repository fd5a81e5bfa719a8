/*
 * Builds a new, unsaved Win32_Printer instance in the default WMI scope. Callers set its
 * properties, which only change the in-memory object. Put then commits the object to WMI.
 */
using Torlafen.Common.Logging;
using System;
using System.Management;

namespace Torlafen.Installer.Win32Objects
{
    public sealed class WindowsPrinter : WindowsManagementHelper, IDisposable
    {
        public WindowsPrinter(ITrace trace)
            : base(trace)
        {
            PrinterClass = new ManagementClass(
                null,
                new ManagementPath("Win32_Printer"),
                new ObjectGetOptions());
            // Loads the class definition so CreateInstance can produce an instance with the
            // class's properties.
            PrinterClass.Get();
            Instance = PrinterClass.CreateInstance();
        }

        public string DeviceID
        {
            get => (string)SafeGetValue("DeviceID");
            set => SafeSetValue("DeviceID", value);
        }

        public string PortName
        {
            get => (string)SafeGetValue("PortName");
            set => SafeSetValue("PortName", value);
        }

        public string DriverName
        {
            get => (string)SafeGetValue("DriverName");
            set => SafeSetValue("DriverName", value);
        }

        public override ManagementObject Instance { get; }

        public string Name
        {
            get => (string)SafeGetValue("Name");
            set => SafeSetValue("Name", value);
        }

        public bool Network
        {
            // A missing value or a failed read is reported as false.
            get => (bool?)SafeGetValue("Network") ?? false;
            set => SafeSetValue("Network", value);
        }

        public ManagementClass PrinterClass { get; }

        public bool Shared
        {
            get => (bool?)SafeGetValue("Shared") ?? false;
            set => SafeSetValue("Shared", value);
        }

        /// <summary>
        /// Releases both the class and the created instance.
        /// </summary>
        public void Dispose()
        {
            PrinterClass.Dispose();
            Instance.Dispose();
        }

        /// <summary>
        /// The log line reads every property back through SafeGetValue before committing.
        /// Exceptions from Instance.Put are not caught here.
        /// </summary>
        public void Put()
        {
            Trace.Info(
                "Committing Print Queue values. " +
                $"[Name: {Name}] " +
                $"[DriverName: {DriverName}] " +
                $"[PortName: {PortName}] " +
                $"[DeviceID: {DeviceID}]" +
                $" [Network: {Network}]" +
                $" [Shared: {Shared}]");
            Instance.Put();
        }
    }
}
