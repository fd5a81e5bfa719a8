/*
 * Describes how to build one printer type for a driver and how to swap in a more specific subtype.
 * CreatePrinter constructs the base printer, refreshes its status, and then asks each conditional
 * subtype, in the order added, whether that printer qualifies. The first subtype that does builds
 * a printer of its own; otherwise the base printer is returned. IsTypeRegistered answers for the
 * base type and, recursively, for any subtype.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Torlafen.Print.Connection;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Registration
{
    /// <summary>
    /// Models the registration of a specific Torlafen printer
    /// </summary>
    /// <typeparam name="TPrinter">The printer type to register</typeparam>
    public class PrinterRegistration<TPrinter> : IRegistration<TPrinter> where TPrinter : class, ITorlafenPrinter
    {
        internal IList<IConditionalRegistration<TPrinter,TPrinter>> SubTypes { get; } = new List<IConditionalRegistration<TPrinter,TPrinter>>();

        public PrinterRegistration(PrinterConstructor<TPrinter> constructor, DriverInfo driverInfo, RegistryId vid, RegistryId pid)
        {
            TypeRegistered = typeof(TPrinter);
            Constructor = constructor;
            DriverInfo = driverInfo;
            Vid = vid;
            Pid = pid;
        }

        protected PrinterConstructor<TPrinter> Constructor { get; }
        public DriverInfo DriverInfo { get; }
        public RegistryId Pid { get; }
        public Type TypeRegistered { get; }
        public RegistryId Vid { get; }

        /// <summary>
        /// Register a conditional subtype registration for this state
        /// </summary>
        /// <param name="registration">The registration state for the subtype.</param>
        public void AddSubType(IConditionalRegistration<TPrinter,TPrinter> registration)
        {
            SubTypes.Add(registration);
        }

        public TPrinter CreatePrinter(string printerName, IPrinterConnection connection, TraceSource trace)
        {
            TPrinter printer = default(TPrinter);
			printer = Constructor(printerName, connection, trace);
			// Status must be read before the subtype conditions run, since each condition is given
			// this printer and may check its state.
			printer.UpdateStatus();

			var subType = SubTypes.FirstOrDefault( s => s.ShouldCreateSubType( printer ) );
			// When a subtype matches, the base printer is not returned; a second printer is built
			// through the subtype's constructor with the same name, connection and trace.
			return subType != null
            	           ? subType.CreatePrinter(printerName, connection, trace)
						   : printer;
        }

		public bool IsTypeRegistered(Type type)
		{
			return TypeRegistered == type || SubTypes.Any(s => s.IsTypeRegistered(type));
		}
	}
}
