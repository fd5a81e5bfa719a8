/*
 * Shared template for application installers. InstallAsync runs the subclass's RunInstallerAsync,
 * and only if that succeeds does it read the installed version through InstalledSoftwareInfo and
 * compare it with the target. Subclasses report their own process progress, while this class
 * reports the final Success or Failure verification event.
 */
namespace Torlafen.Installer.Implementations
{
    using Torlafen.Common.Logging;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public abstract class SoftwareInstaller : IInstaller<InstallSoftwareProgress>
    {
        protected SoftwareInstaller(SoftwareTitle title, InstalledSoftwareInfo softwareInfo, ITrace trace)
        {
            this.Title = title;
            this.SoftwareInfo = softwareInfo;
            this.Trace = trace;
        }

        public InstalledSoftwareInfo SoftwareInfo { get; }

        public SoftwareTitle Title { get; }

        internal ITrace Trace { get; }

        public Task<bool> InstallAsync(string filePath, Version targetVersion, IProgress<InstallSoftwareProgress> progress)
        {
            return this.InstallAsync(filePath, targetVersion, progress, CancellationToken.None);
        }

        public async Task<bool> InstallAsync(string filePath, Version targetVersion, IProgress<InstallSoftwareProgress> progress, CancellationToken cancellationToken)
        {
            // The cancellation token reaches only the process step. Verification runs to
            // completion once started.
            if (!await this.RunInstallerAsync(filePath, progress, cancellationToken))
            {
                this.Trace.Warning("Installed failed. Not verifying");
                return false;
            }

            // Reading the file's version resource touches the disk, so it runs off the calling
            // thread.
            var version = await Task.Run(() => this.SoftwareInfo.GetInstalledVersion());

            // Verifying version
            if (version == null)
            {
                // Reported as Failure with a null installed version, which consumers of
                // InstallSoftwareProgress must allow for.
                progress.Report(InstallSoftwareProgress.Failure(version, targetVersion));
                this.Trace.Info(string.Format("{0} failed verification. No version was found. [TargetVersion={1}]", this.Title, targetVersion));
                return false;
            }

            if (version.Major == targetVersion.Major && version.Minor == targetVersion.Minor && version.Build == targetVersion.Build)
            {
                progress.Report(InstallSoftwareProgress.Success(version, targetVersion));
                this.Trace.Info(string.Format("{0} is verified. [TargetVersion={1}] [InstalledVersion={2}]", this.Title, targetVersion, version));
                return true;
            }
            else
            {
                progress.Report(InstallSoftwareProgress.Failure(version, targetVersion));
                this.Trace.Info(string.Format("{0} failed verification. [TargetVersion={1}] [InstalledVersion={2}]", this.Title, targetVersion, version));
                return false;
            }
        }

        protected abstract Task<bool> RunInstallerAsync(string filePath, IProgress<InstallSoftwareProgress> progress, CancellationToken cancellationToken);
    }
}
