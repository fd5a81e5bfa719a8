/*
 * Progress event for application installs, created only through its static factories. Running and
 * InstallerFailed come from the process step, and Success and Failure come from verification. Only
 * Success and Failure carry installed and target versions, and the installed version may be null
 * on Failure.
 */
namespace Torlafen.Installer
{
    using System;

    public class InstallSoftwareProgress
    {
        private InstallSoftwareProgress(InstallSoftwareEvent installEvent)
        {
            this.InstallEvent = installEvent;
        }

        /// <summary>
        /// Set only by InstallerFailed; null for every other event.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// The setter is internal, so code in this assembly can change the value after creation,
        /// unlike ErrorMessage.
        /// </summary>
        public Version InstalledVersion { get; internal set; }

        public InstallSoftwareEvent InstallEvent { get; }

        public Version TargetVersion { get; internal set; }

        public static InstallSoftwareProgress Failure(Version installed, Version target)
        {
            return new InstallSoftwareProgress(InstallSoftwareEvent.VerificationError)
            {
                InstalledVersion = installed,
                TargetVersion = target
            };
        }

        public static InstallSoftwareProgress InstallerFailed(string errorMessage)
        {
            return new InstallSoftwareProgress(InstallSoftwareEvent.ProcessFailed)
            {
                ErrorMessage = errorMessage
            };
        }

        public static InstallSoftwareProgress Running()
        {
            return new InstallSoftwareProgress(InstallSoftwareEvent.RunProcess);
        }

        public static InstallSoftwareProgress Success(Version installed, Version target)
        {
            return new InstallSoftwareProgress(InstallSoftwareEvent.SoftwareVerified)
            {
                InstalledVersion = installed,
                TargetVersion = target
            };
        }
    }
}
