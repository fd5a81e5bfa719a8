using System.ComponentModel;

namespace Torlafen.Print
{
    /// <summary>
    /// List of valid System-Use IDs
    /// </summary>
    public enum AllowedCartridgeID : ushort
    {
        /// <summary>
        /// Owned/issued by Torlafen
        /// </summary>
        [Description("Torlafen OEM cartridges")]
        Torlafen = 0b0100_0000_0000_0000,
    }
}
