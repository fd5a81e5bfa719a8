using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Torlafen.Print.Connection;
using Torlafen.Print.Printers;

namespace Torlafen.Print
{
    /// <summary>
    ///     Provides helper extension methods for actions that can be done on Torlafen printers but 
    ///     require more logical code execution.
    /// </summary>
    public static class PrinterExtensions
    {
        /// <summary>
        ///     Determines whether this instance has any firmware errors.
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <returns>True if the printer has any firmware errors, false otherwise.</returns>
        public static bool HasFirmwareErrors(this ITorlafenPrinter printer)
        {
            return printer.DeviceErrors.ErrorBytes.Any(b => b != 0x00);
        }
        /// <summary>
        /// Determines whether this instance has label jobs in queue.
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <returns>
        ///   <c>true</c> if this instance has label jobs in queue; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsJobsInQueue(this ITorlafenPrinter printer)
        {
            return printer.PrintQueue.GetCachedState().IsJobsInQueue;
        }

        /// <summary>
        ///     Determines whether the specified printer is printer of given Type
        /// </summary>
        /// <typeparam name="TPrinter">The type of printer.</typeparam>
        /// <param name="printer">The printer.</param>
        /// <returns>
        ///   <c>true</c> if the specified printer is printer of type; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPrinterOfType<TPrinter>(this IDevice printer)
            where TPrinter : IDevice
        {
            var type = typeof(TPrinter);
            return IsPrinterOfType(printer, type);
        }

        /// <summary>
        /// Determines whether the specified printer is printer of type<paramref name="t" />.
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <param name="t">The type of printer.</param>
        /// <returns>
        ///   <c>true</c> if the specified printer is printer of type; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPrinterOfType(this IDevice printer, Type t)
        {
            return t.IsAssignableFrom(printer.GetType());
        }

        /// <summary>
        /// Determines if two printer objects are in fact the same physical printer.
        /// </summary>
        /// <param name="printerOne">The printer to compare.</param>
        /// <param name="printerTwo">The printer to compare against.</param>
        /// <returns></returns>
        public static async Task<bool> PhysicalPrinterEquals(this ITorlafenPrinter printerOne, ITorlafenPrinter printerTwo)
        {
            if (printerOne.Connection is TcpCalviTiaPI thisTcp && printerTwo.Connection is TcpCalviTiaPI otherTcp)
            {
                var thisInfo = await thisTcp.TryGetNewInfoPage().ConfigureAwait(false);
                if (thisInfo == null) return false;
                var otherInfo = await otherTcp.TryGetNewInfoPage().ConfigureAwait(false);
                if (otherInfo == null) return false;
                return otherInfo.HostName.Equals(thisInfo.HostName, StringComparison.InvariantCultureIgnoreCase);
            }

            var thisSerial = await TryGetDeviceSerialNumber(printerOne).ConfigureAwait(false);
            if (string.IsNullOrEmpty(thisSerial)) return false;
            var otherSerial = await TryGetDeviceSerialNumber(printerTwo).ConfigureAwait(false);
            if (string.IsNullOrEmpty(otherSerial)) return false;

            return thisSerial.Equals(otherSerial, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Waits for the printer to be in a specific online state.
        /// </summary>
        /// <param name="device">The printer to wait for, cannot be null.</param>
        /// <param name="onlineStatusToMatch">Which online state should we wait for.</param>
        /// <param name="millisecondTimeout">The millisecond total timeout for the wait of the status value.</param>
        /// <param name="pollingRate">The polling rate of the status updates.</param>
        /// <returns>True if the online status was met within the timeout, false otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">Printer parameter must be set to an instance of an object</exception>
        public static async Task<bool> WaitForOnlineStateAsync(this IDevice device, bool onlineStatusToMatch,
                                                          double millisecondTimeout = 5000,
                                                          int pollingRate = 1000)
        {
            if (device == null) throw new ArgumentNullException("Printer parameter must be set to an instance of an object");
            while (millisecondTimeout > 0)
            {
                try
                {
                    await device.UpdateStatusAsync().ConfigureAwait(false);
                    if (device.IsOnline == onlineStatusToMatch) return true;
                }
                catch (Exception) { }

                await Task.Delay(pollingRate).ConfigureAwait(false);
                millisecondTimeout = millisecondTimeout - pollingRate;
            }
            return false;
        }

        /// <summary>
        /// Waits for status asynchronous.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="waitFor">The wait for.</param>
        /// <param name="millisecondTimeout">The millisecond timeout.</param>
        /// <param name="pollingRate">The polling rate.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">Printer parameter must be set to an instance of an object</exception>
        public static async Task<bool> WaitForStatusAsync(this IDevice device, SystemStatus waitFor,
                                                          double millisecondTimeout = 5000,
                                                          int pollingRate = 1000)
        {
            if (device == null) throw new ArgumentNullException("Printer parameter must be set to an instance of an object");
            while (millisecondTimeout > 0)
            {
                try
                {
                    await device.UpdateStatusAsync().ConfigureAwait(false);
                    if (device.ReadInterface.CurrentState == waitFor) return true;
                }
                catch (Exception) { }

                await Task.Delay(pollingRate).ConfigureAwait(false);
                millisecondTimeout = millisecondTimeout - pollingRate;
            }
            return false;
        }

        /// <summary>
        /// Waits for the statuses the device is requested to be in, based on the construciton of the device.
        /// </summary>
        /// <param name="printer">The device.</param>
        /// <param name="waitFor">The status to wait for.</param>
        /// <param name="millisecondTimeout">The millisecond timeout.</param>
        /// <param name="pollingRate">The polling rate.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">Printer parameter must be set to an instance of an object</exception>
        public static bool WaitForStatus(this IDevice printer, SystemStatus waitFor,
                                                          double millisecondTimeout = 5000,
                                                          int pollingRate = 1000)
        {
            if (printer == null) throw new ArgumentNullException("Printer parameter must be set to an instance of an object");
            while (millisecondTimeout > 0)
            {
                try
                {
                    UpdateStatus(printer);
                    if (printer.ReadInterface.CurrentState == waitFor) return true;
                }
                catch (Exception) { }

                Thread.Sleep(pollingRate);
                millisecondTimeout = millisecondTimeout - pollingRate;
            }
            return false;
        }

        public static bool UpdateStatus(this IDevice device)
        {
            var task = device.UpdateStatusAsync();
            task.Wait();
            return task.Result;
        }

        internal static async Task<string> TryGetDeviceSerialNumber(this ITorlafenPrinter printer)
        {
            try
            {
                var infoPage = await printer.FlashPage.GetInfoPageAsync(false).ConfigureAwait(false);
                return infoPage?.DeviceSerialNumber.Value;
            }
            catch
            {
                return null;
            }
        }
    }
}
