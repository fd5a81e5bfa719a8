namespace Torlafen.Print.OEM.Syranex
{
    public enum SyranexDevices
    {
        /// <summary>
        /// Returns <see cref="J2000"/> card management printer.
        /// </summary>
        J2000,

        /// <summary>
        /// Returns J4000 card management printer
        /// </summary>
        J4000
    }
}
