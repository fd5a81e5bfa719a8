/*
 * Builds a new, unsaved Win32_TCPIPPrinterPort instance in the default WMI scope. Callers set its
 * properties in memory, and Put commits the port to WMI.
 */
using Torlafen.Common.Logging;
using System;
using System.Management;

namespace Torlafen.Installer.Win32Objects
{
    public sealed class WindowsTcpIpPrinterPort : WindowsManagementHelper, IDisposable
    {
        public WindowsTcpIpPrinterPort(ITrace trace)
            : base(trace)
        {
            PrinterPortClass = new ManagementClass(
                null,
                new ManagementPath("Win32_TCPIPPrinterPort"),
                new ObjectGetOptions());
            PrinterPortClass.Get();
            Instance = PrinterPortClass.CreateInstance();
        }

        public string HostAddress
        {
            get => (string)SafeGetValue("HostAddress");
            set => SafeSetValue("HostAddress", value);
        }

        public override ManagementObject Instance { get; }

        public string Name
        {
            get => (string)SafeGetValue("Name");
            set => SafeSetValue("Name", value);
        }

        public int PortNumber
        {
            // Convert.ToInt32 turns a null from a failed read into 0.
            get => Convert.ToInt32(SafeGetValue("PortNumber"));
            set => SafeSetValue("PortNumber", value);
        }

        public ManagementClass PrinterPortClass { get; }

        public PrintingProtocols Protocol
        {
            // The stored value is converted to an int and then parsed as a numeric string. A
            // failed read therefore yields the enum value 0, and undefined numbers parse without
            // error.
            get => (PrintingProtocols)Enum.Parse(typeof(PrintingProtocols), Convert.ToInt32(SafeGetValue("Protocol")).ToString());
            // Stored as the enum's integer value, which the getter converts back.
            set => SafeSetValue("Protocol", (int)value);
        }

        public bool SnmpEnabled
        {
            get => Convert.ToBoolean(SafeGetValue("SnmpEnabled"));
            // A null from a failed read converts to false.
            set => SafeSetValue("SnmpEnabled", value);
        }

        public void Dispose()
        {
            PrinterPortClass.Dispose();
            Instance.Dispose();
        }

        /// <summary>
        /// The log line reads each property back before committing. Exceptions from Instance.Put
        /// reach the caller.
        /// </summary>
        public void Put()
        {
            Trace.Info(
                "Committing TCP/IP printer port values. " +
                $"[Name: {Name}] " +
                $"[HostAddress: {HostAddress}]" +
                $" [PortNumber: {PortNumber}]" +
                $" [Protocol: {Protocol}]" +
                $" [SnmpEnabled: {SnmpEnabled}]");
            Instance.Put();
        }
    }
}
