/*
 * Shows the view models' messages in a message box over the main window.
 */
using System.Windows;
using Torlafen.Common.LifeCycle;

namespace Torlafen.Installer.Application
{
    public class MessageBoxWindowService : IWindowService
    {
        public void ShowMessage(string title, string message)
        {
            MessageBox.Show(System.Windows.Application.Current.MainWindow, message, title);
        }
    }
}
