namespace Torlafen.Common.LifeCycle
{
    /// <summary>
    /// Ends the running application.
    /// </summary>
    public interface IShutdownApplication
    {
        void Shutdown();
    }
}
