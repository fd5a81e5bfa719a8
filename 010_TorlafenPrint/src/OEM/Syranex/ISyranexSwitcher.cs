namespace Torlafen.Print.OEM.Syranex
{
    /// <summary>
    /// Use this interface to access values in the model switch struct that only make sense for Syranex printers.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ISyranexSwitcher<T> : IModelSwitch<SyranexDevices, T>
    {
        /// <summary>
        /// Returns the <see cref="J2000"/> type.
        /// </summary>
        T J2000 { get; }

        /// <summary>
        /// Returns the <see cref="J4000"/> type.
        /// </summary>
        T J4000 { get; }
    }
}
