/*
 * Immutable result of one software install attempt. It holds whether the attempt succeeded,
 * whether a restart is needed, and an error message for reporting.
 */
namespace Torlafen.Installer.Implementations
{
    public class SoftwareInstallAttempt
    {
        public SoftwareInstallAttempt(bool success, bool needsRestart, string errorMessage)
        {
            this.Success = success;
            this.ErrorMessage = errorMessage;
            this.NeedsRestart = needsRestart;
        }

        public bool Success { get; }

        public bool NeedsRestart { get; }

        public string ErrorMessage { get; }
    }
}
