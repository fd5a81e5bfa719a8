/*
 * Translates a device ID whose Value is a member of enum TEnum into a T, with the mapping for each
 * member supplied by a subclass through GetEnumValue. A device matches only when the runtime type
 * of its Value is exactly TEnum. GetValue throws where TryGetValue would return false. The
 * explicit IModelSwitch<TEnum> members skip the mapping and hand back the raw enum member.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print.Registration
{
	/// <summary>
	/// Helper class to encapsulate data gathered using case enum and reflection
	/// </summary>
	public abstract class CaseSwitcher<TEnum, T>
		: OEM.IModelSwitch<TEnum, T>
		where TEnum : Enum
	{
		/// <summary>
		/// This is an exact type comparison, so a Value of another enum type, or a boxed integer,
		/// does not match.
		/// </summary>
		public bool DoesDeviceMatch(OEM.IDeviceId deviceId) =>
			deviceId.Value.GetType() == typeof(TEnum);

		public IEnumerable<T> GetAllValues() =>
			Enum.GetValues(typeof(TEnum))
				.Cast<TEnum>()
				.Select(GetEnumValue);

		protected abstract T GetEnumValue(TEnum value);

		public T GetValue(OEM.IDeviceId deviceId)
		{
			if (!TryGetValue(deviceId, out T value))
				throw new InvalidOperationException(
					$"Failed to access value of switcher for device ID = {deviceId}");
			return value;
		}

		public bool TryGetValue(OEM.IDeviceId deviceId, out T value)
		{
			// Verify device ID is the appropriate type
			if(!DoesDeviceMatch(deviceId))
			{
				value = default;
				return false;
			}
			
			value = GetEnumValue((TEnum)deviceId.Value);
			return true;
		}

		TEnum OEM.IModelSwitch<TEnum>.GetValue(OEM.IDeviceId deviceId) =>
			DoesDeviceMatch(deviceId)
				? (TEnum)deviceId.Value
				: throw new InvalidOperationException(
					$"Failed to access value of switcher for device ID = {deviceId}");

		bool OEM.IModelSwitch<TEnum>.TryGetValue(OEM.IDeviceId deviceId, out TEnum value)
		{
			value = DoesDeviceMatch(deviceId) ? (TEnum)deviceId.Value : default;
			return DoesDeviceMatch(deviceId);
		}

		IEnumerable<TEnum> OEM.IModelSwitch<TEnum>.GetAllValues() =>
			Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
	}
}
