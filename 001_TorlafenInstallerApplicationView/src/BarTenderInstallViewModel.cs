/*
 * Drives the page offering BarTender design software, where the user can open its download page,
 * copy a coupon to the clipboard, or skip. Three flags control which buttons and message the view
 * shows. At first only the skip button is visible. Either choice hides it and reveals the continue
 * button, and the skip message appears only after skipping.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;
using Torlafen.Common.UI.WPF.Command;

namespace Torlafen.Installer.Application.ViewModel
{
    public class BarTenderInstallViewModel : ViewModelBase
    {
        private bool _showContinueButton;
        private bool _showSkipMessage;
        /// <summary>
        /// Starts true so the skip button is visible before any choice; the other two flags start
        /// false.
        /// </summary>
        private bool _showSkipButton = true;

        public BarTenderInstallViewModel(PrinterModel model, INavigatePages pageNavigator, ITrace trace)
        {
            Model = model;
            PageNavigator = pageNavigator;
            Trace = trace;

            OpenBarTenderDownloadPageCommand = new RelayCommand(_ => OpenBarTenderDownloadPage());
            CopyCouponCodeCommand = new RelayCommand(_ => CopyCouponCode());
            // Skipping shows the skip message; opening the download page afterwards clears it
            // again.
            SkipBartenderCommand = new RelayCommand(_ =>
            {
                ShowContinueButton = true;
                ShowSkipButton = false;
                ShowSkipMessage = true;
            });
        }

        public ITrace Trace { get; }
        public ICommand CopyCouponCodeCommand { get; }
        public ICommand OpenBarTenderDownloadPageCommand { get; }
        public INavigatePages PageNavigator { get; }
        public ICommand SkipBartenderCommand { get; }
        public string BarTenderDownloadUrl => "portal.seagullscientific.com/downloads/bartender";
        public PrinterModel Model { get; }

        public bool ShowContinueButton
        {
            get => _showContinueButton;
            set
            {
                // Each setter raises PropertyChanged only on a real change, so repeated clicks
                // cause no redundant view updates.
                if (Equals(value, _showContinueButton))
                {
                    return;
                }

                _showContinueButton = value;
                OnPropertyChanged();
            }
        }

        public bool ShowSkipButton
        {
            get => _showSkipButton;
            set
            {
                if (Equals(value, _showSkipButton))
                {
                    return;
                }

                _showSkipButton = value;
                OnPropertyChanged();
            }
        }

        public bool ShowSkipMessage
        {
            get => _showSkipMessage;
            set
            {
                if (Equals(value, _showSkipMessage))
                {
                    return;
                }

                _showSkipMessage = value;
                OnPropertyChanged();
            }
        }

        public void CopyCouponCode()
        {
            // WPF clipboard calls need an STA thread, which commands invoked from the UI run on.
            Clipboard.SetText("<COUPON_CODE>");
        }

        public void OpenBarTenderDownloadPage()
        {
            // The stored address has no scheme, so https is prefixed before it is handed to the
            // shell.
            WebLauncher.OpenUrl(new Uri($"https://{BarTenderDownloadUrl}"), Trace);
            ShowSkipButton = false;
            ShowSkipMessage = false;
            ShowContinueButton = true;
        }
    }
}
