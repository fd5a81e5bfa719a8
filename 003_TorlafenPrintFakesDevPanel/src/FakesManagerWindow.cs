/*
 * Opens a tool window beside a main window once it has loaded and closes it when the main window
 * closes. Its two buttons swap which of two panels is shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace Torlafen.Print.FakesDevPanel
{
    public partial class FakesManagerWindow : Window
    {
        public FakesManagerWindow()
        {
            InitializeComponent();
        }

        public static void AttachMainWindow(Window mainWindow, FakesPanelViewModel vm)
        {
            FakesManagerWindow panel = null;

            // The panel is built only after the main window has loaded, so it never opens before
            // its owner is shown.
            mainWindow.Loaded += (s, a) =>
            {
                panel = new FakesManagerWindow { DataContext = vm };
                panel.Show();
            };

            mainWindow.Closing += (s, a) =>
            {
                // If the main window closes before Loaded fires, panel is still null and nothing
                // is closed.
                panel?.Close();
            };
        }

        private void EditErrors_Click(object sender, RoutedEventArgs e)
        {
            // Collapsed rather than Hidden, so the hidden panel gives up its space in the
            // DockPanel.
            SetErrorsPanel.Visibility = Visibility.Visible;
            ViewErrorsPanel.Visibility = Visibility.Collapsed;
        }

        private void SelectErrors_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as FakesPanelViewModel)?.SelectErrors();
            ViewErrorsPanel.Visibility = Visibility.Visible;
            SetErrorsPanel.Visibility = Visibility.Collapsed;
        }
    }
}
