/*
 * Ends the WPF application for the view models.
 */
using Torlafen.Common.LifeCycle;

namespace Torlafen.Installer.Application
{
    public class ApplicationShutdown : IShutdownApplication
    {
        public void Shutdown()
        {
            System.Windows.Application.Current.Shutdown();
        }
    }
}
