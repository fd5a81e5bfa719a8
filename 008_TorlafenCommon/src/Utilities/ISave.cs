namespace Torlafen.Common.Utilities
{
    /// <summary>
    /// Basic interface for a Save operation - so we can call our Session object's Save method to reset its internal flagging
    /// </summary>
    internal interface ISave
    {
        void Save();
    }
}
