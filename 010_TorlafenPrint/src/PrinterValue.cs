/*
 * Reads a named value through a getter, gated by firmware version. When an implementation version
 * is set and the current version is lower, Value logs an error and yields default(T) without
 * calling the getter. The current version comes from another PrinterValue, which is supplied
 * together with the threshold.
 */
using Torlafen.Common.Logging;
using System;

namespace Torlafen.Print
{
    public class PrinterValue<T>
    {
        internal PrinterValue(string name, Func<T> getter, ITrace trace)
        {
            Name = name;
            Getter = getter;
            Trace = trace;
        }

        public bool IsImplemented
        {
            get
            {
                // With no threshold the value counts as available on every firmware. This also
                // keeps CurrentVersion, which needs the source set by SetImplementedVersion, from
                // being read before it exists.
                if (ImplementedIn is null)
                    return true;

                return CurrentVersion >= ImplementedIn;
            }
        }
        public string Name { get; }
        public T Value
        {
            get
            {
                if (!IsImplemented)
                {
                    Trace.Error($"Attempted to get setting value but firmware is too old. [Name: {Name}] [ImplementedIn: {ImplementedIn}] [CurrentVersion: {CurrentVersion}]");
                    return default(T);
                }

                return Getter();
            }
        }

        internal Version CurrentVersion { get => GetCurrentVersion.Value.Version; }
        internal Version ImplementedIn { get; private set; }
        protected ITrace Trace { get; }

        PrinterValue<DatedVersion> GetCurrentVersion { get; set; }
        Func<T> Getter { get; }

        /// <summary>
        /// Converting to T goes through Value, so the version check and its default(T) also apply
        /// to implicit conversions.
        /// </summary>
        public static implicit operator T(PrinterValue<T> setting)
        {
            return setting.Value;
        }

        internal void SetImplementedVersion(Version implementedAfter, PrinterValue<DatedVersion> currentVersion)
        {
            ImplementedIn = implementedAfter;
            GetCurrentVersion = currentVersion;
        }
    }
}
