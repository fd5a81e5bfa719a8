/*
 * Fluent entry points: StartRegistration wraps any value, and each Register method adds one
 * predicate and returns the same object. Calls therefore chain, as in
 * value.StartRegistration().RegisterDriverInfo(info).
 */
using Torlafen.Print.Modules;

namespace Torlafen.Print.Registration.PredicatedObject
{
	public static class PredicateExtensions
	{
		public static PredicateAttributedObject<T> RegisterDriverInfo<T>(
			this PredicateAttributedObject<T> instance,
			IDriverInfo driverInfo) =>
			instance.RegisterPredicate(new DriverInfoPredicate(driverInfo));

		public static PredicateAttributedObject<T> RegisterPlugAndPlay<T>(
			this PredicateAttributedObject<T> instance,
			UsbDeviceIdentifier deviceId)
			=> instance.RegisterPredicate(new PlugAndPlayPredicate(deviceId));

		/// <summary>
		/// Builds the identifier from vendorId and productId, then matches like the
		/// single-identifier overload.
		/// </summary>
		public static PredicateAttributedObject<T> RegisterPlugAndPlay<T>(
			this PredicateAttributedObject<T> instance,
			RegistryId vendorId,
			RegistryId productId)
			=> instance.RegisterPredicate(
				new PlugAndPlayPredicate(new UsbDeviceIdentifier(vendorId, productId)));
		
		public static PredicateAttributedObject<T> StartRegistration<T>(
			this T value) => new PredicateAttributedObject<T>(value);
	}
}
