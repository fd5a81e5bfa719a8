/*
 * Starts an installed application from its recorded installation path and logs the result;
 * FinishViewModel creates one per launchable title.
 */
using System;
using System.Diagnostics;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;
using Torlafen.Installer;

namespace Torlafen.Installer.Application.ViewModel
{
    public class SoftwareLauncher : ViewModelBase, ILaunch
    {
        public SoftwareLauncher(SoftwareInformation software, ITrace trace)
        {
            Software = software;
            Trace = trace;
        }

        private SoftwareInformation Software { get; }
        private ITrace Trace { get; }
        public SoftwareTitle Title => Software.Title;

        public void Launch()
        {
            Trace.Info($"Starting {Software.Title} application.");

            var installPath = Software.CurrentInstallation.InstallationPath;

            // On .NET Framework, Process.Start with a path goes through the shell by default. A
            // null result is logged and turned into NotSupportedException, while a missing file
            // throws from Process.Start itself.
            var process = Process.Start(installPath);
            if (process is null)
            {
                Trace.Info($"Could not launch {Software.Title} from {installPath}");
                throw new NotSupportedException($@"Process {installPath} could not be started.");
            }
            else
            {
                Trace.Info($"{Software.Title} Launched successfully {installPath}");
                process.Dispose();
            }
        }
    }
}
