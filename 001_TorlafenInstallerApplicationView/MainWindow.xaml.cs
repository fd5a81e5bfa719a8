/*
 * The installer window. The flow's commands raise CanExecuteChanged only when told, so the window
 * tells them whenever the flow or its current page reports a change.
 */
using System.ComponentModel;
using Torlafen.Common.UI.WPF.Command;
using Torlafen.Installer.Application.ViewModel;

namespace Torlafen.Installer.Application
{
    public partial class MainWindow
    {
        /// <summary>
        /// The page whose PropertyChanged is hooked to OnPageChanged, or null when the current page
        /// does not report changes.
        /// </summary>
        private INotifyPropertyChanged _page;

        public MainWindow()
        {
            InitializeComponent();
            DataContextChanged += (_, e) =>
            {
                // Only a flow data context is hooked; the first OnFlowChanged call subscribes to
                // its current page and refreshes the commands before any change is reported.
                if (e.NewValue is ApplicationFlowViewModel flow)
                {
                    flow.PropertyChanged += (s, a) => OnFlowChanged(flow);
                    OnFlowChanged(flow);
                }
            };
        }

        private void OnFlowChanged(ApplicationFlowViewModel flow)
        {
            // The page subscription is swapped only when the flow shows another page object, so
            // the old page stops refreshing the commands.
            if (!ReferenceEquals(_page, flow.CurrentPage))
            {
                if (_page != null)
                {
                    _page.PropertyChanged -= OnPageChanged;
                }

                _page = flow.CurrentPage as INotifyPropertyChanged;
                if (_page != null)
                {
                    _page.PropertyChanged += OnPageChanged;
                }
            }

            RefreshCommands();
        }

        private void OnPageChanged(object sender, PropertyChangedEventArgs e) => RefreshCommands();

        private void RefreshCommands()
        {
            // Queued on the window's dispatcher, so a change reported off the UI thread still
            // raises CanExecuteChanged on the UI thread.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                var flow = DataContext as ApplicationFlowViewModel;
                (flow?.NextPageCommand as RelayCommand)?.RaiseCanExecuteChanged();
                (flow?.PreviousPageCommand as RelayCommand)?.RaiseCanExecuteChanged();
            }));
        }
    }
}
