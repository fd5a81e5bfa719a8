namespace Torlafen.Print.OEM.DrariLio
{
    /// <summary>
    /// Model types for DrariLio inkjet printers.
    /// </summary>
    public enum DrariLioDevices
    {
        /// <summary>
        /// Use for CIJ4800 card management system printers.
        /// </summary>
        CIJ4800
    }
}
