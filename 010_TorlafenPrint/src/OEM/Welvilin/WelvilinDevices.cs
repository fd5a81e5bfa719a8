namespace Torlafen.Print.OEM.Welvilin
{
    /// <summary>
    /// Welvilin printer <see cref="DeviceModel"/>.
    /// </summary>
    public enum WelvilinDevices
    {
        /// <summary>
        /// Graphical Card printer <see cref="DeviceModel"/>
        /// </summary>
        CLPv8
    }
}
