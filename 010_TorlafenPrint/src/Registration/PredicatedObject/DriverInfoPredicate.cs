/*
 * Matches a driver name to Expected.DriverName, ignoring case under the invariant culture, so
 * "slide printer" matches "Slide Printer".
 */
using System;
using Torlafen.Print.Modules;

namespace Torlafen.Print.Registration.PredicatedObject
{
	public class DriverInfoPredicate
		: IPredicate<string>
	{
		public DriverInfoPredicate(IDriverInfo expected)
		{
			Expected = expected;
		}

		public IDriverInfo Expected { get; }

		public bool TestPredicate(string driverName) =>
			string.Equals(Expected.DriverName, driverName, StringComparison.InvariantCultureIgnoreCase);
	}
}
