/*
 * Up to date when the target version is not above the installed one; nothing installed counts as
 * 0.0.0.
 */
using System;

namespace Torlafen.Installer {
    #region Interfaces & Extensions
    public static class InstallationInfoExtensions {

        public static bool IsUpToDate(this IInstallationInfo info) => info.Version <= (info.GetInstalledVersion() ?? new Version(0, 0, 0));
    }

    #endregion
}
