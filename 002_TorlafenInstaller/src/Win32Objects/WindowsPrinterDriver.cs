/*
 * Wraps a new Win32_PrinterDriver instance whose Name, FilePath and InfName are set by the caller.
 * AddPrinterDriver then passes that instance to the class's AddPrinterDriver WMI method.
 */
using Torlafen.Common.Logging;
using System;
using System.Management;

namespace Torlafen.Installer.Win32Objects
{
    public sealed class WindowsPrinterDriver : WindowsManagementHelper, IDisposable
    {
        public WindowsPrinterDriver(ITrace trace)
            : base(trace)
        {
            PrinterDriverClass = new ManagementClass(
                null,
                new ManagementPath("Win32_PrinterDriver"),
                new ObjectGetOptions());
            Instance = PrinterDriverClass.CreateInstance();
        }

        public string FilePath
        {
            get => (string)SafeGetValue("FilePath");
            set => SafeSetValue("FilePath", value);
        }

        public string InfName
        {
            get => (string)SafeGetValue("InfName");
            set => SafeSetValue("InfName", value);
        }

        public override ManagementObject Instance { get; }

        public string Name
        {
            get => (string)SafeGetValue("Name");
            set => SafeSetValue("Name", value);
        }

        public ManagementClass PrinterDriverClass { get; }

        /// <summary>
        /// Returns false without calling WMI when any of the three properties reads as null, and a
        /// failed read counts as null. Returns false when WMI gives no output. Throws when the
        /// return code is non-zero, and returns true only for code zero.
        /// </summary>
        public bool AddPrinterDriver()
        {
            if (Name == null)
            {
                return false;
            }

            if (FilePath == null)
            {
                return false;
            }

            if (InfName == null)
            {
                return false;
            }

            Trace.Info($"Calling Add Printer Driver with parameters. [Name: {Name}] [FilePath: {FilePath}] [InfName: {InfName}]");
            Trace.Verbose("Creating AddPrinterDriver params");
            using (var parameters = PrinterDriverClass.GetMethodParameters("AddPrinterDriver"))
            {
                // The whole in-memory instance is passed as the method's DriverInfo argument.
                parameters["DriverInfo"] = Instance;
                Trace.Verbose("Invoking AddPrinterDriver method in WMI");
                using (var outParams = PrinterDriverClass.InvokeMethod("AddPrinterDriver", parameters, null))
                {
                    if (outParams == null)
                    {
                        return false;
                    }

                    var returnCode = (uint)outParams.Properties["ReturnValue"].Value;
                    if (returnCode != 0)
                    {
                        string exceptionMessage;
                        // Turns known return codes into readable messages. For example, 1930 gives
                        // "Incompatible Printer Driver." and 42 gives "Unknown error code: 42".
                        switch (returnCode)
                        {
                            case 5:
                                exceptionMessage = "Access Denied.";
                                break;
                            case 123:
                                exceptionMessage = "The filename, directory name, or volume label syntax is incorrect.";
                                break;
                            case 1801:
                                exceptionMessage = "Invalid Printer Name.";
                                break;
                            case 1930:
                                exceptionMessage = "Incompatible Printer Driver.";
                                break;
                            case 3019:
                                exceptionMessage = "The specified printer driver was not found on the system and needs to be downloaded.";
                                break;
                            default:
                                exceptionMessage = $"Unknown error code: {returnCode}";
                                break;
                        }

                        // The exception leaves through both using blocks, which dispose the input
                        // and output parameter objects.
                        throw new Exception(exceptionMessage);
                    }
                    else
                    {
                        Trace.Info($"Printer driver was added successfully in WMI [Name: {Name}] [FilePath: {FilePath}] [InfName: {InfName}]");
                    }

                    return true;
                }
            }
        }

        public void Dispose()
        {
            PrinterDriverClass.Dispose();
            Instance.Dispose();
        }
    }
}
