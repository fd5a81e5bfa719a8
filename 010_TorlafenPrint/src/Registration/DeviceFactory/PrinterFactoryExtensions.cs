/*
 * Extension helpers for optional device factories and for sub-type registration.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Optional;
using Torlafen.Common.Logging;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;
using Torlafen.Print.Registration.PredicatedObject;

namespace Torlafen.Print.Registration.DeviceFactory
{
	public static class PrinterFactoryExtensions
	{
		public static Task<IDevice> MaybeCreateAsync(
			this Option<IDeviceFactory> maybeFactory,
			IConnectToDevice connection,
			PrintQueueInstance printQueue,
			ITrace trace)
		{
			// An empty option yields an already completed task whose result is null, so callers
			// must check for null rather than expect an exception. Only trace.TraceSource is
			// passed on to the factory.
			return maybeFactory.Match(
				some =>
				{
					return some.ConstructDevice(connection, printQueue, trace.TraceSource);
				},
				() => Task.FromResult<IDevice>(null));
		}

		/// <summary>
		/// Each call creates a new SubTypedDeviceFactory around instance and registers func with
		/// isSubType as its predicate.
		/// </summary>
		public static SubTypedDeviceFactory<T> RegisterSubType<T>(this IDeviceFactory<T> instance, System.Func<T, IDevice> func, System.Func<T, bool> isSubType)
			where T : IDevice
		{
			var register = func
				.StartRegistration()
				.RegisterPredicate(new PredicatedObject.FuncPredicate<T>(isSubType));

			var factory = new SubTypedDeviceFactory<T>(instance);
			return factory.AddSubType(register);
		}
	}
}
