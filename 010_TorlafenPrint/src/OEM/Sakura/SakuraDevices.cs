namespace Torlafen.Print.OEM.Sakura
{
    /// <summary>
    /// Model types for the Sakura card printer model.
    /// </summary>
    public enum SakuraDevices
    {
        /// <summary>
        /// Use for the "Evolution" version of the Sakura dual-sided printer device.
        /// </summary>
        SmartWriteCassetteEvo,

        /// <summary>
        /// Use for a single sided Sakura printer device.
        /// </summary>
        SmartWriteCassette,

        /// <summary>
        /// Use for a Slide (photo) version of the Sakura dual-sided printer device.
        /// </summary>
        SmartWriteSlide
    }
}
