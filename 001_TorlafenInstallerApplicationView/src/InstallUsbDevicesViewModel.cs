/*
 * Backs the page that asks the user to connect the printer by USB. StartPolling looks for the
 * model among the connected printers every PollingInterval until it is found; leaving the page or
 * disposing the view model stops the polling.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Torlafen.Common.Logging;
using Torlafen.Common.UI.WPF;

namespace Torlafen.Installer.Application.ViewModel
{
    public class InstallUsbDevicesViewModel : ViewModelBase, IPageViewModel
    {
        private bool _isPrinterFound;

        public InstallUsbDevicesViewModel(IPrinterInstallationInfo info, INavigatePages pages, ITrace trace)
        {
            Info = info;
            PageNavigator = pages;
            Trace = trace;
        }

        public IPrinterInstallationInfo Info { get; }
        public INavigatePages PageNavigator { get; }
        public ITrace Trace { get; }
        public PrinterModel Model => Info.Model;

        public bool IsPrinterFound
        {
            get => _isPrinterFound;
            private set
            {
                _isPrinterFound = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The wait between the end of one lookup and the start of the next.
        /// </summary>
        private TimeSpan PollingInterval { get; } = TimeSpan.FromSeconds(2);
        /// <summary>
        /// Non-null while a poll loop runs; its token is the one the loop checks, so cancelling it
        /// ends that loop.
        /// </summary>
        private CancellationTokenSource Polling { get; set; }

        /// <summary>
        /// Does nothing while polling already runs or once the printer is found.
        /// </summary>
        public void StartPolling()
        {
            if (Polling != null || IsPrinterFound)
            {
                return;
            }

            Trace.Info($"Start polling for USB printer. [Model: {Model}]");
            Polling = new CancellationTokenSource();
            PollAsync(Polling.Token);
        }

        public void OnNavigateTo()
        {
        }

        public void OnNavigateAway()
        {
            // Leaving the page stops polling; coming back starts it again only when StartPolling
            // is called, as OnNavigateTo does nothing.
            StopPolling();
        }

        public override void Dispose()
        {
            StopPolling();
        }

        /// <summary>
        /// Cancelling stops the loop at its next token check or ends its delay, and clearing
        /// Polling lets StartPolling begin a fresh loop later.
        /// </summary>
        private void StopPolling()
        {
            Polling?.Cancel();
            Polling = null;
        }

        private async Task PollAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    var printer = await Info.GetInstalledPrintersAsync();
                    // The token is checked again after the await, so a loop stopped while the
                    // lookup ran does not mark the printer as found.
                    if (printer != null && !token.IsCancellationRequested)
                    {
                        Trace.Info($"Found USB printer. [Model: {Model}]");
                        IsPrinterFound = true;
                        // Polling is cleared, so from now on the found state, not a running loop,
                        // keeps StartPolling from starting again.
                        Polling = null;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // A failed lookup is traced, and the loop tries again after the interval.
                    Trace.Warning(ExceptionMessage.Handled(ex, "Exception encountered while polling for printers."));
                }

                try
                {
                    // Passing the token lets a cancel end the wait at once instead of after up to
                    // two seconds.
                    await Task.Delay(PollingInterval, token);
                }
                catch (TaskCanceledException)
                {
                    // The cancelled delay ends the loop without setting IsPrinterFound.
                    return;
                }
            }
        }
    }
}
