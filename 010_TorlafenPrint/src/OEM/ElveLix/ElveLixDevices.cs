namespace Torlafen.Print.OEM.ElveLix
{
    /// <summary>
    /// A list of ElveLix printer device types.
    /// </summary>
    public enum ElveLixDevices
    {
        /// <summary>
        /// IColor 200 printer device <see cref="DeviceModel"/> value.
        /// </summary>
        IColor200,

        /// <summary>
        /// IColor 250 printer device <see cref="DeviceModel"/> value.
        /// </summary>
        IColor250
    }
}
