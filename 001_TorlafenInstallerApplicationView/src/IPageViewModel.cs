namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// A page told when the flow shows it and when it leaves it.
    /// </summary>
    public interface IPageViewModel
    {
        void OnNavigateTo();

        void OnNavigateAway();
    }
}
