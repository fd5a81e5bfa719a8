namespace Torlafen.Print.Modules.Cover
{
    public enum SPCoverFlag
    {
        /// <summary>
        /// If the cover flag could not be determined and the printer doesn't know if it's Open or Closed
        /// </summary>
        Unknown = 0,
        Closed = 1,
        Open = 2
    } 
}
