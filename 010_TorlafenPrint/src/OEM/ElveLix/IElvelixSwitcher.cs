namespace Torlafen.Print.OEM.ElveLix
{
    /// <summary>
    /// ElveLix IC250 and IC200 switcher.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IElvelixSwitcher<T> : IModelSwitch<ElveLixDevices, T>
    {
        /// <summary>
        /// Returns the <see cref="ElveLixDevices.IColor200"/> device's type.
        /// </summary>
        T IColor200 { get; }

        /// <summary>
        /// Returns the <see cref="ElveLixDevices.IColor250"/> device's type.
        /// </summary>
        T IColor250 { get; }
    }
}
