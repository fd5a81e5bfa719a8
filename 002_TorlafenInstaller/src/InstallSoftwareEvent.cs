/*
 * Names the stages and outcomes of a software install: running its process, then verification.
 */
namespace Torlafen.Installer
{
    public enum InstallSoftwareEvent
    {
        RunProcess,
        ProcessFailed,
        SoftwareVerified,
        VerificationError,
    }
}
