/*
 * Keeps printer registrations in insertion order and looks them up by driver name or printer type,
 * returning the first match or null. Duplicates are allowed, and only the first one is ever found.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Registration
{
	internal class ConstructorRegistry
	{
		public IRegistration<ITorlafenPrinter> GetRegistrationByDriver(string driverName)
		{
			return Registrations.Where(p => p.DriverInfo.DriverName == driverName).FirstOrDefault();
		}

		public IRegistration<ITorlafenPrinter> GetRegistrationByType(Type type)
		{
			// Also finds subtypes, because it asks each registration's IsTypeRegistered.
			return Registrations.FirstOrDefault(r => r.IsTypeRegistered(type));
		}

		public bool IsDriverRegistered(string driverName)
		{
			return Registrations.Any(p => p.DriverInfo.DriverName == driverName);
		}

		public void Register(IRegistration<ITorlafenPrinter> registration)
		{
			Registrations.Add(registration);
		}

		// State
		private IList<IRegistration<ITorlafenPrinter>> Registrations { get; } = new List<IRegistration<ITorlafenPrinter>>();
	}
}
