namespace Torlafen.Print.OEM.Welvilin
{
    /// <summary>
    /// Welvilin CLPv8 switcher
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IWelvilinSwitcher<T> : IModelSwitch<WelvilinDevices, T>
    {
        /// <summary>
        /// <see cref="WelvilinDevices.CLPv8"/> type.
        /// </summary>
        T CLPv8 { get; }
    }
}
