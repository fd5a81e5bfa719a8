/*
 * Installs a printer driver package from a folder, then checks that the expected version is in the
 * driver store. InstallAsync finds the .inf file and asks the registry whether a USB device with
 * the registration's vendor and product IDs is known. If one is, it runs an update keyed by
 * HardwareID; otherwise it runs a pre-install. The update path falls back to pre-install when the
 * plugin reports that no devices were found. Progress is reported at each stage. Exceptions thrown
 * during the install step become an Error report. Within this class, only the update path writes
 * IsRestartRequired.
 */
namespace Torlafen.Installer.Implementations
{
    using Torlafen.Common;
    using Torlafen.Common.Logging;
    using Torlafen.Installer.Extensions;
    using Torlafen.Print;
    using Torlafen.Print.Modules;
    using Torlafen.Print.Registration.DeviceFactory;
    using Torlafen.Print.Registration.PredicatedObject;
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    public sealed class DriverInstaller : IInstaller<InstallDriverProgress>
    {
        public DriverInstaller(string hardwareID, PredicateAttributedObject<IDeviceFactory> registration, ITrace trace)
        {
            HardwareID = hardwareID;
            Registration = registration;
            Trace = trace;
            // Built once from Trace.TraceSource and reused by every GetPrinterStatus call.
            RegistryManager = RegistryManager.WithTracing(Trace.TraceSource);
        }

        public string HardwareID { get; }

        public PredicateAttributedObject<IDeviceFactory> Registration { get; }

        public ITrace Trace { get; }

        /// <summary>
        /// Read from the first DriverInfoPredicate on the registration each time it is accessed.
        /// First throws InvalidOperationException if the registration has no such predicate.
        /// </summary>
        public IDriverInfo DriverInfo => Registration.Predicates.OfType<DriverInfoPredicate>().First().Expected;

        public RegistryId Vid => PlugAndPlayId.Vid;

        public RegistryId Pid => PlugAndPlayId.Pid;

        /// <summary>
        /// Source of Vid and Pid. Like DriverInfo, it is looked up again on every access and throws
        /// if no PlugAndPlayPredicate exists.
        /// </summary>
        private UsbDeviceIdentifier PlugAndPlayId => Registration.Predicates.OfType<PlugAndPlayPredicate>().First().Expected;

        /// <summary>
        /// Within this class, only UpgradeDriverAsync sets this, from the RebootRequired flag. A
        /// pre-install leaves the earlier value in place.
        /// </summary>
        public bool IsRestartRequired { get; set; }

        private RegistryManager RegistryManager { get; }

        public async Task<bool> InstallAsync(string fileLocation, Version targetVersion, IProgress<InstallDriverProgress> progress)
        {
            return await this.InstallAsync(fileLocation, targetVersion, progress, CancellationToken.None);
        }

        public async Task<bool> InstallAsync(string fileLocation, Version targetVersion, IProgress<InstallDriverProgress> progress, CancellationToken token)
        {
            // Takes the first file in the folder whose lowercased extension contains "inf". If
            // there is none, the result is null and that null is passed on to the install call.
            var installationFile = Directory.GetFiles(fileLocation).FirstOrDefault(file => Path.GetExtension(file).ToLower().Contains("inf"));
            // GetPrinterStatus returns only PreInstall or Upgrade, so the switch below only logs
            // the chosen path and its default branch is not reached.
            var installType = GetPrinterStatus();
            switch (installType)
            {
                case DriverInstallType.PreInstall:
                    Trace.Info("Printer completely absent from system. Send file through Pre install driver package API");
                    break;
                case DriverInstallType.Upgrade:
                    Trace.Info("Printer is or was plugged in. Send file through update API");
                    break;
                default:
                    break;
            }
            
            // A failed install stops here, before verification. The install methods have already
            // reported Failure or Error progress.
            var passed = await RunInstallMethodAsync(installationFile, installType, progress, token);
            if (!passed)
            {
                return false;
            }

            Trace.Info("Verifying driver installation. [DriverName: " + DriverInfo.DriverName + "]" + $" [Target: {targetVersion}]");
            // These are the versions of every store package for this driver name, not only the one
            // just installed. Select is deferred, so Any, the log line and Contains below each
            // enumerate the sequence again.
            var currentVersions = DriverInfo.GetDriverStoreVersions().Select(d => d.Version);
            // This check comes first because Aggregate on the log line below throws on an empty
            // sequence.
            if (!currentVersions.Any())
            {
                Trace.Warning("No drivers found in driver store.  [DriverName: " + DriverInfo.DriverName + "]");
                progress.Report(InstallDriverProgress.FailedToVerify());
                return false;
            }

            Trace.Info("Found drivers in the driver store. [DriverName: " + DriverInfo.DriverName + "] [VersionsFound: " + currentVersions.Select(v => v.ToString()).Aggregate((a, b) => a + " ; " + b) + "]");
            if (currentVersions.Contains(targetVersion))
            {
                Trace.Info($"Found matching version in driver store. [Version: {targetVersion}]");
                progress.Report(InstallDriverProgress.Verified(targetVersion));
                return true;
            }

            Trace.Info($"Did not find driver version in driver store. [Version: {targetVersion}]");
            progress.Report(InstallDriverProgress.FailedToVerify());
            return false;
        }

        /// <summary>
        /// Returns Upgrade when the registry's USB device collection has any entry matching this
        /// model's Vid and Pid, and PreInstall otherwise.
        /// </summary>
        private DriverInstallType GetPrinterStatus()
        {
            if (this.RegistryManager.GetUsbDeviceCollection().FilterModel(this.Vid, this.Pid).Any())
            {
                return DriverInstallType.Upgrade;
            }
            else
            {
                return DriverInstallType.PreInstall;
            }
        }
        /// <summary>
        /// Pre-install path. It reports SendFile with Preload, then reports Success or Failure
        /// according to the plugin's boolean result.
        /// </summary>
        private async Task<bool> PreInstallDriverAsync(string infFilePath, IProgress<InstallDriverProgress> progress)
        {
            Trace.Info($"Pre-installing Driver from {infFilePath}");
            progress.Report(InstallDriverProgress.SendFile(DriverInstallationMethod.Preload));
            var response = await TorlafenPlugin.InstallPrinter(infFilePath, this.Trace);
            if (response)
            {
                progress.Report(InstallDriverProgress.Success());
                return true;
            }

            progress.Report(InstallDriverProgress.Failure());
            return false;
        }

        /// <summary>
        /// Dispatches on the install type. Any exception from either path becomes an Error progress
        /// report and a false result, so install exceptions never reach InstallAsync.
        /// </summary>
        private async Task<bool> RunInstallMethodAsync(string infFilePath, DriverInstallType type, IProgress<InstallDriverProgress> progress, CancellationToken token)
        {
            try
            {
                if (type == DriverInstallType.PreInstall)
                {
                    return await PreInstallDriverAsync(infFilePath, progress);
                }
                else
                {
                    return await UpgradeDriverAsync(infFilePath, progress);
                }
            }
            catch (Exception ex)
            {
                this.Trace.Error(ExceptionMessage.Handled(ex, "Exception encountered while installing driver."));
                progress.Report(InstallDriverProgress.Error(ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Update path keyed by HardwareID. The result is a set of flags, and RebootRequired is
        /// read on its own, so it is recorded even when the update fails.
        /// </summary>
        private async Task<bool> UpgradeDriverAsync(string infFilePath, IProgress<InstallDriverProgress> progress)
        {
            this.Trace.Info($"Updating Driver from {infFilePath} with HardwareID={HardwareID}");
            progress.Report(InstallDriverProgress.SendFile(DriverInstallationMethod.Update));
            var result = await TorlafenPlugin.UpdateDriver(HardwareID, infFilePath, this.Trace);
            IsRestartRequired = result.HasFlag(UpdateDriverResults.RebootRequired);

            // Success is checked before NoDevicesFound. A result carrying both flags therefore
            // counts as success, and no pre-install runs.
            if (result.HasFlag(UpdateDriverResults.Success))
            {
                this.Trace.Info($"Driver update completed successfully. [HardwareID: {HardwareID}]" + $" [RestartRequired: {IsRestartRequired}]");
                progress.Report(InstallDriverProgress.Success());
                return true;
            }

            // With no matching device, the same .inf file is sent through pre-install, which
            // reports its own SendFile and outcome progress.
            if (result.HasFlag(UpdateDriverResults.NoDevicesFound))
            {
                this.Trace.Warning("Received a result of no devices found. Running pre-install.");
                return await PreInstallDriverAsync(infFilePath, progress);
            }

            progress.Report(InstallDriverProgress.Failure());
            return false;
        }
    }
}
