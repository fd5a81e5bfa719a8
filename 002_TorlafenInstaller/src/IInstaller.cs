using System;
using System.Threading;
using System.Threading.Tasks;

namespace Torlafen.Installer
{
    /// <summary>
    /// Installs the package found at a location and verifies the target version, reporting progress.
    /// </summary>
    public interface IInstaller<TProgress>
    {
        Task<bool> InstallAsync(string fileLocation, Version targetVersion, IProgress<TProgress> progress);

        Task<bool> InstallAsync(string fileLocation, Version targetVersion, IProgress<TProgress> progress, CancellationToken token);
    }
}
