namespace Torlafen.Print.Modules
{
    public interface ICartridgeAlignment
    {
        /// <summary>
        /// Option to disable CWA Alignment request. (Default True)
        /// </summary>
        bool SuppressAlignmentWarning { get; }
        bool IsAlignmentNeeded { get; }
        bool SetSuppressAlignmentWarning(bool shouldSuppress, bool force = false);
    }
}
