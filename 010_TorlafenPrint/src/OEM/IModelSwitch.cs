using System.Collections.Generic;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// An interface to get access to the <see cref="IDeviceId"/> related to the given <see cref="TEnum"/> types.
    /// </summary>
    /// <typeparam name="TEnum"></typeparam>
    public interface IModelSwitch<TEnum>
    {
        /// <summary>
        /// Returns the <see cref="IDeviceId"/> that belongs to the given <see cref="TEnum"/> type.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        TEnum GetValue(IDeviceId deviceId);

        /// <summary>
        /// Tries to get the <see cref="IDeviceId"/> related to the given <see cref="TEnum"/> type.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool TryGetValue(IDeviceId deviceId, out TEnum value);

        /// <summary>
        /// Returns <see cref="true"/> if the <see cref="TEnum"/> type matches the <see cref="IDeviceId"/>.
        /// Returns <see cref="false"/> if it is not a match.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        bool DoesDeviceMatch(IDeviceId deviceId);

        /// <summary>
        /// Returns an enumerable of all possible <see cref="TEnum"/> types.
        /// </summary>
        /// <returns></returns>
        IEnumerable<TEnum> GetAllValues();
    }

    /// <summary>
    /// An interface to get access to the <see cref="IDeviceId"/> related to the given <see cref="TEnum"/> types
    /// and to get access to the models of <see cref="TEnum"/> types for the <see cref="TValue"/> that belongs
    /// to a specific <see cref="TEnum"/> model.
    /// </summary>
    /// <typeparam name="TEnum"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public interface IModelSwitch<TEnum, out TValue> : IModelSwitch<TEnum>
    {
        /// <summary>
        /// Gets a <see cref="TValue"/> type that is being represented by the <see cref="IDeviceId"/>.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        new TValue GetValue(IDeviceId deviceId);
    }
}
