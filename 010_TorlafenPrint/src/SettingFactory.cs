/*
 * Builds actions, read-only values and settings for one printer. Each getter reads the status from
 * the shared cache at the moment it is called, so values follow the cache rather than a snapshot
 * taken at construction. Setters and actions are bound to the same printer and trace.
 */
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;
using Torlafen.Print.Utilities;
using System;

namespace Torlafen.Print
{
    internal class SettingFactory<TStatus>
    {
        internal SettingFactory(TorlafenPrinter printer, StateCache<TStatus> statusCache, ITrace trace)
        {
            Printer = printer;
            StatusCache = statusCache;
            Trace = trace;
        }

        TorlafenPrinter Printer { get; }

        StateCache<TStatus> StatusCache { get; }

        ITrace Trace { get; }

        internal CalviTiaction Action(string name, Func<IPrinterCommand> getcommand)
        {
            return new CalviTiaction(name, Printer, getcommand, Trace);
        }

        /// <summary>
        /// The getter reports whether the flag is set in the status field. The setter passes the
        /// flag, the requested bool and the current field byte to StatusUtility.GetFlagValue and
        /// sends the resulting command. The (byte)(object) casts unbox the enum, which only
        /// succeeds when its underlying type is byte.
        /// </summary>
        internal PrinterSetting<bool> FlagSetting<TFlag>(
            string name,
            Func<TStatus, TFlag> statusValue,
            Func<byte, IPrinterCommand> setterCommand,
            TFlag flag) where TFlag : Enum
        {
            return new PrinterSetting<bool>(
                        name,
                        Printer,
                        () => statusValue(GetStatus()).HasFlag(flag),
                        (value) => setterCommand(StatusUtility.GetFlagValue((byte)(object)flag, value, (byte)(object)statusValue(GetStatus()))),
                        Trace);
        }

        internal PrinterValue<T> PrinterValue<T>(string name, Func<TStatus, T> statusValue)
        {
            var value = new PrinterValue<T>(name, () => statusValue(GetStatus()), Trace);
            return value;
        }

        internal PrinterSetting<T> Setting<T>(
            string name,
            Func<TStatus, T> statusValue,
            Func<T, IPrinterCommand> setterCommand)
        {
            var setting = new PrinterSetting<T>(
                name,
                Printer,
                () => statusValue(GetStatus()),
                setterCommand,
                Trace);
            return setting;
        }

        TStatus GetStatus() => StatusCache.Value;
    }
}
