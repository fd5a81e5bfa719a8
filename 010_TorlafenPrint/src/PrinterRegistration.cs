/*
 * Describes how to build one printer type and, optionally, more specific subtypes of it. A
 * PrinterRegistration holds a constructor delegate, driver info and vendor and product ids. A
 * SubTypeRegistration takes its base registration's driver info and ids and adds a condition
 * tested on a base printer that has already been built. Construction builds the base printer and
 * reads its status. It then tests the subtype conditions in the order they were added, and the
 * first match, if any, rebuilds the printer on the same connection.
 */
using Torlafen.Print.Connection;
using Torlafen.Common.Logging;
using Torlafen.Print.Modules;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using System.Linq;

namespace Torlafen.Print
{
    public class PrinterRegistration<TPrinter> : IRegistration<TPrinter>
        where TPrinter : class, ITorlafenPrinter
    {

        /// <summary>
        /// Tested in insertion order by GetSubTypeRegistration, so when several conditions hold,
        /// the subtype added earliest wins.
        /// </summary>
        internal IList<IConditionalRegistration<TPrinter, TPrinter>> SubTypes { get; } = new List<IConditionalRegistration<TPrinter, TPrinter>>();

        public PrinterRegistration(PrinterConstructor<TPrinter> constructor, IDriverInfo driverInfo, RegistryId vid, RegistryId pid)
        {
            TypeRegistered = typeof(TPrinter);
            Constructor = constructor;
            DriverInfo = driverInfo;
            Vid = vid;
            Pid = pid;
        }

        public PrinterConstructor<TPrinter> Constructor { get; }

        public IDriverInfo DriverInfo { get; }

        /// <summary>
        /// The product Id of the base printer.
        /// </summary>
        public RegistryId Pid { get; }

        /// <summary>
        /// The type of printer registered.
        /// </summary>
        public Type TypeRegistered { get; }

        /// <summary>
        /// The vendor id of the base printer type.
        /// </summary>
        public RegistryId Vid { get; }

        /// <summary>
        /// Returns this registration so that several subtypes can be chained onto it.
        /// </summary>
        public PrinterRegistration<TPrinter> AddSubType(IConditionalRegistration<TPrinter, TPrinter> registration)
        {
            SubTypes.Add(registration);
            return this;
        }

        public IRegistration<TPrinter> GetSubTypeRegistration(ITorlafenPrinter printer)
        {
            // A printer built by another registration is rejected with ArgumentException instead
            // of being tested.
            if (!(printer is TPrinter cast)) throw new ArgumentException("Printer must be same type as registration");

            // Null when no condition holds, which tells the caller to keep the base printer.
            return SubTypes.FirstOrDefault(s => s.ShouldCreateSubType(cast));
        }

        public bool IsTypeRegistered(Type type)
        {
            // Asks each subtype in turn, so a type counts as registered if it is the base type or
            // any registered subtype.
            return TypeRegistered == type || SubTypes.Any(s => s.IsTypeRegistered(type));
        }

        public async Task<ITorlafenPrinter> ConstructCalviTiasync(IConnectToDevice connection, PrintQueueInstance printQueue, ITrace trace)
        {
            TPrinter printer = Constructor(connection, printQueue, trace.TraceSource);
            await printer.UpdateStatusAsync().ConfigureAwait(false); // Connection must be open. Hardware must still be connected.
            var subType = GetSubTypeRegistration(printer);
            // The status read above feeds the conditions. The rebuild is skipped when the base
            // constructor already produced an instance of the subtype's registered type.
            if (subType != null && !printer.IsPrinterOfType(subType.TypeRegistered))
            {
                printer = subType.Constructor(connection, printQueue, trace.TraceSource);
                await printer.UpdateStatusAsync().ConfigureAwait(false); // Connection must be open. Hardware must still be connected.
            }
            return printer;
        }
    }

    public class SubTypeRegistration<TPrinter, TBase> : PrinterRegistration<TPrinter>, IConditionalRegistration<TPrinter, TBase> 
        where TPrinter : class, TBase, ITorlafenPrinter
        where TBase : class, ITorlafenPrinter
    {
        /// <summary>
        /// Driver info, vendor id and product id are copied from the base registration, so the
        /// subtype carries the same ids and driver as its base.
        /// </summary>
        public SubTypeRegistration(PrinterConstructor<TPrinter> constructor, PrinterRegistration<TBase> baseRegistration, Func<TBase, bool> condition) : base(constructor, baseRegistration.DriverInfo, baseRegistration.Vid, baseRegistration.Pid) { Condition = condition; }

        private Func<TBase, bool> Condition { get; }

        public bool ShouldCreateSubType(TBase printer)
        {
            return Condition(printer);
        }
    }
}
