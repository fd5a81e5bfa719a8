/*
 * Runs an .msi package found in a folder through msiexec, silently and without a restart, as the
 * process step of SoftwareInstaller. It requests elevation on Windows Vista and later and waits
 * for msiexec on a worker thread. Exit codes 0 and 3010 count as success; any other code is
 * reported with a description from MsiInfo. Exceptions become InstallerFailed progress with a
 * false result, and the process handle is released on every path.
 */
namespace Torlafen.Installer.Implementations
{
    using Torlafen.Common;
    using Torlafen.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    public class MsiInstaller : SoftwareInstaller
    {
        public MsiInstaller(InstalledSoftwareInfo softwareInfo, SoftwareTitle title, ITrace trace)
            : base(title, softwareInfo, trace)
        {
        }

        protected override async Task<bool> RunInstallerAsync(string msiLocation, IProgress<InstallSoftwareProgress> progress, CancellationToken cancellationToken)
        {
            progress.Report(InstallSoftwareProgress.Running());

            var msiFile = GetMsiPath(msiLocation);
            // UseShellExecute must be true for the runas verb to take effect. The package path is
            // quoted so that a folder containing spaces stays a single argument.
            var si = new ProcessStartInfo
            {
                FileName = "msiexec.exe",
                Arguments = "/i \"" + msiFile + "\" /quiet /norestart",
                CreateNoWindow = true,
                UseShellExecute = true,
            };

            // Major version 6 is Windows Vista and later, where the runas verb asks for elevation.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                si.Verb = "runas";
            }

            Process updateProcess = null;
            try
            {
                updateProcess = Process.Start(si);
                if (updateProcess == null)
                {
                    progress.Report(InstallSoftwareProgress.InstallerFailed("Process failed to start"));
                    return false;
                }

                this.Trace.Info($"[RUN] Execute installation media: {msiFile}");
                // If the token is already canceled, the task never starts and the await throws
                // into the catch below. Once the wait has begun, canceling does not interrupt it
                // or msiexec.
                await Task.Run(() => updateProcess.WaitForExit(), cancellationToken);
                switch (updateProcess.ExitCode)
                {
                    case 0:
                        this.Trace.Info($"[SUCCESS] Software update completed successfully. Exit Code: {updateProcess.ExitCode}");
                        return true;
                    case 3010: // ERROR_SUCCESS_REBOOT_REQUIRED
                        this.Trace.Info($"[SUCCESS] Reboot Required. Exit Code: {updateProcess.ExitCode}");
                        return true;
                    default:
                        this.Trace.Info($"[FAIL] Software update failed. Exit Code: {updateProcess.ExitCode}");
                        // The exit code is cast to uint so MsiInfo can look up a description for
                        // the failure.
                        progress.Report(InstallSoftwareProgress.InstallerFailed(MsiInfo.GetDescriptionFromErrCode((uint)updateProcess.ExitCode)));
                        return false;
                }
            }
            catch (Exception exception)
            {
                // Matched by exact message text and reported as "Canceled". Any other exception
                // passes its own message through as the failure reason.
                if (exception.Message == "The operation was canceled by the user")
                {
                    progress.Report(InstallSoftwareProgress.InstallerFailed("Canceled"));
                    return false;
                }
                else
                {
                    progress.Report(InstallSoftwareProgress.InstallerFailed(exception.Message));
                    return false;
                }
            }
            finally
            {
                // Disposed in finally so every return path releases the handle. On the path where
                // Process.Start returned null, the null-conditional skips the call.
                updateProcess?.Dispose();
            }
        }

        protected virtual string GetMsiPath(string msiLocation)
        {
            // Takes the first file whose lowercased extension contains "msi", or null if none
            // does.
            return Directory.GetFiles(msiLocation).FirstOrDefault(file => Path.GetExtension(file).ToLower().Contains("msi"));
        }
    }
}
