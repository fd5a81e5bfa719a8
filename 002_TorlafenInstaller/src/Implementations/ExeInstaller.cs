/*
 * Runs an .exe installer found in a folder, passing fixed command-line arguments, as the process
 * step of SoftwareInstaller. For the PTCreate and PTCreatePro titles, the executable is chosen by
 * whether its file name marks it as Pro. The process is awaited on a worker thread, and exit code
 * 0 means success. Start failures, other exit codes and exceptions are reported as InstallerFailed
 * progress with a false result.
 */
namespace Torlafen.Installer.Implementations
{
    using Torlafen.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    public class ExeInstaller : SoftwareInstaller
    {
        public ExeInstaller(SoftwareTitle title, InstalledSoftwareInfo softwareInfo, string commandLineArguments, ITrace trace)
            : base(title, softwareInfo, trace)
        {
            this.CommandLineArguments = commandLineArguments;
        }

        public string CommandLineArguments { get; }

        protected override async Task<bool> RunInstallerAsync(string exeLocation, IProgress<InstallSoftwareProgress> progress, CancellationToken token)
        {
            progress.Report(InstallSoftwareProgress.Running());
            // This call sits before the try, so an exception from Directory.GetFiles propagates to
            // the caller instead of being reported as progress.
            var installerLocation = GetExecutableFile(exeLocation);
            try
            {
                this.Trace.Info("Starting .exe install from: " + installerLocation);
                progress.Report(InstallSoftwareProgress.Running());
                using (var updateProcess = Process.Start(installerLocation, this.CommandLineArguments))
                {
                    // Process.Start can return null when no new process is started. That case is
                    // reported instead of dereferenced.
                    if (updateProcess == null)
                    {
                        progress.Report(InstallSoftwareProgress.InstallerFailed("Process failed to start"));
                        return false;
                    }

                    // WaitForExit blocks, so it runs on a thread-pool thread and the awaiting
                    // caller is not held.
                    await Task.Run(() => updateProcess.WaitForExit());
                    // Only 0 counts as success. Any other code is reported with its number.
                    if (updateProcess.ExitCode == 0)
                    {
                        return true;
                    }
                    else
                    {
                        progress.Report(InstallSoftwareProgress.InstallerFailed($"Unknown Exit Code: {updateProcess.ExitCode}"));
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                this.Trace.Warning(ExceptionMessage.Handled(ex, "Exception encountered during .exe install process."));
                progress.Report(InstallSoftwareProgress.InstallerFailed(ex.Message));
                return false;
            }
        }

        protected virtual string GetExecutableFile(string exeLocation)
        {
            // Matches any file whose lowercased extension contains "exe". For titles other than
            // the two below, the first match is taken, and null is returned when nothing matches.
            var installers = Directory.GetFiles(exeLocation).Where(file => Path.GetExtension(file).ToLower().Contains("exe"));
            if (this.Title == SoftwareTitle.PTCreate)
            {
                installers = installers.Where(file => !IsProInstaller(file));
            }
            else if (this.Title == SoftwareTitle.PTCreatePro)
            {
                installers = installers.Where(file => IsProInstaller(file));
            }
            return installers.FirstOrDefault();
        }

        /// <summary>
        /// A case-sensitive test on the file name only. "AppPro.exe" counts as Pro, but
        /// "appPRO.exe" does not, and neither does a file that is merely inside a folder named Pro.
        /// </summary>
        internal static bool IsProInstaller(string fileName)
        {
            return Path.GetFileName(fileName).Contains("Pro");
        }
    }
}
