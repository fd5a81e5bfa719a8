/*
 * Immutable record of one driver installation attempt. It holds which install type was used,
 * whether it succeeded, and the exception it failed with, if any.
 */
namespace Torlafen.Installer.Implementations
{
    using System;

    public class DriverInstallAttempt
    {
        public DriverInstallAttempt(DriverInstallType installType, bool success, Exception failedWith)
        {
            this.InstallType = installType;
            this.Success = success;
            this.FailedWith = failedWith;
        }

        public DriverInstallType InstallType { get; }

        public bool Success { get; }

        public Exception FailedWith { get; }
    }
}
