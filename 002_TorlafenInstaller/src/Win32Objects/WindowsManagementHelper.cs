/*
 * Base for wrappers around a single WMI object that a subclass supplies through Instance. Property
 * reads and writes go through SafeGetValue and SafeSetValue, which log exceptions and do not
 * rethrow them.
 */
using Torlafen.Common.Logging;
using System;
using System.Management;

namespace Torlafen.Installer.Win32Objects
{
    public abstract class WindowsManagementHelper
    {
        protected WindowsManagementHelper(ITrace trace)
        {
            Trace = trace;
        }

        public abstract ManagementObject Instance { get; }

        public ITrace Trace { get; }

        /// <summary>
        /// Returns null on any failure. Callers reading value types must therefore handle null, as
        /// WindowsPrinter does with a nullable cast and a false default.
        /// </summary>
        public object SafeGetValue(string key)
        {
            try
            {
                return Instance.GetPropertyValue(key);
            }
            catch (Exception ex)
            {
                Trace.Error(ExceptionMessage.Handled(ex, $"Exception encountered while getting property value. [Key: {key}]"));
                return null;
            }
        }

        /// <summary>
        /// The value is logged before the write. A failed write is logged and swallowed, so the
        /// caller carries on with the property unchanged.
        /// </summary>
        public void SafeSetValue(string key, object value)
        {
            try
            {
                Trace.Verbose($"Setting property value. [Key: {key}] [Value: {value}]");
                Instance.SetPropertyValue(key, value);
            }
            catch (Exception ex)
            {
                var message = $"Exception encountered while setting property value. [Key: {key}] [Value: {value}]";
                Trace.Error(ExceptionMessage.Handled(ex, message));
            }
        }
    }
}
