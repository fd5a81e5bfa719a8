/*
 * Names the stages and outcomes of a driver install: installing, verifying and errors.
 */
namespace Torlafen.Installer
{
    public enum InstallDriverEvent
    {
        Installing,
        InstalledSuccessfully,
        FailedToInstall,
        Verified,
        FailedToVerify,
        ErrorEncountered,
    }
}
