namespace Torlafen.Common.LifeCycle
{
    /// <summary>
    /// Shows windows for the view models, so that they need no window of their own.
    /// </summary>
    public interface IWindowService
    {
        void ShowMessage(string title, string message);
    }
}
