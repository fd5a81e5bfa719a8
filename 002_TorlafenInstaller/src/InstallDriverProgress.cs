/*
 * Progress event reported by DriverInstaller. The constructor is private and the setters are
 * private, so instances come only from the static factories. Each factory fixes InstallEvent and
 * sets at most one extra field, so DriverVersion, ErrorMessage and InstallationMethod are
 * meaningful only for the event that sets them.
 */
namespace Torlafen.Installer
{
    using Torlafen.Installer.Implementations;
    using System;

    public class InstallDriverProgress
    {
        private InstallDriverProgress(InstallDriverEvent installEvent)
        {
            this.InstallEvent = installEvent;
        }

        /// <summary>
        /// Set only by Verified; null for every other event.
        /// </summary>
        public Version DriverVersion { get; private set; }

        /// <summary>
        /// Set only by Error, which DriverInstaller fills with the caught exception's message.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Set only by SendFile. Other events leave the enum's default value.
        /// </summary>
        public DriverInstallationMethod InstallationMethod { get; private set; }

        public InstallDriverEvent InstallEvent { get; }

        public static InstallDriverProgress Error(string message)
        {
            return new InstallDriverProgress(InstallDriverEvent.ErrorEncountered)
            {
                ErrorMessage = message
            };
        }

        public static InstallDriverProgress FailedToVerify()
        {
            return new InstallDriverProgress(InstallDriverEvent.FailedToVerify);
        }

        public static InstallDriverProgress Failure()
        {
            return new InstallDriverProgress(InstallDriverEvent.FailedToInstall);
        }

        public static InstallDriverProgress SendFile(DriverInstallationMethod method)
        {
            return new InstallDriverProgress(InstallDriverEvent.Installing)
            {
                InstallationMethod = method
            };
        }

        public static InstallDriverProgress Success()
        {
            return new InstallDriverProgress(InstallDriverEvent.InstalledSuccessfully);
        }

        /// <summary>
        /// DriverInstaller passes the target version here after finding an exact match in the
        /// driver store.
        /// </summary>
        public static InstallDriverProgress Verified(Version driverVersion)
        {
            return new InstallDriverProgress(InstallDriverEvent.Verified)
            {
                DriverVersion = driverVersion
            };
        }
    }
}
