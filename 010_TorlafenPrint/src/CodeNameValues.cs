namespace Torlafen.Print
{
    /// <summary>
    /// The CodeNames of commonly used printers statically available as read-only fields.
    /// </summary>
    public static class CodeNameValues
    {
        /// <summary>
        /// <see cref="Eddie"/>'s CodeName.
        /// </summary>
        public static string Eddie => "Eddie";
        /// <summary>
        /// <see cref="IP60"/>'s CodeName.
        /// </summary>
        public static string IP60 => "IP60";
        /// <summary>
        /// <see cref="LX910"/>'s CodeName.
        ///</summary>
        public static string LX910 => "LX910";
        /// <summary>
        /// <see cref="LX600"/>'s CodeName.
        /// </summary>
        public static string LX600 => "LX600";
        /// <summary>
        /// <see cref="LX610"/>'s CodeName.
        /// </summary>
        public static string LX610 => "LX610";
        /// <summary>
        /// <see cref="RX500"/> or <see cref="ILX500Printer"/>'s CodeName.
        /// </summary>
        public static string RX500 => "RX500";
        /// <summary>
        /// <see cref="LX500"/> or <see cref="ILX500Printer"/>'s CodeName.
        /// </summary>
        public static string LX500 => "LX500";
    }
}
