/*
 * Holds the installer manifest, version priority and trace given at construction and exposes each
 * one as a read-only property; it does no lookups of its own.
 */
using Torlafen.Common;
using Torlafen.Common.Utilities;
using Torlafen.Installer.Manifest;

namespace Torlafen.Installer {
    public class DeviceDriverCatalog {

        public DeviceDriverCatalog(InstallerManifest manifest, VersionPriority priority, Torlafen.Common.Logging.ITrace trace) {
            this.Manifest = manifest;
            this.Priority = priority;
            this.Trace = trace;
        }

        public Torlafen.Common.Logging.ITrace Trace { get; }
        public Torlafen.Installer.Manifest.InstallerManifest Manifest { get; }
        public VersionPriority Priority { get; }
    }
}
