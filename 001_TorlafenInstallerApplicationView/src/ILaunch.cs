namespace Torlafen.Installer.Application.ViewModel
{
    /// <summary>
    /// Starts an installed application.
    /// </summary>
    public interface ILaunch
    {
        void Launch();
    }
}
