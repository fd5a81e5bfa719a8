/*
 * Holds one printer's shared behaviour: it polls the device over its connection, tracks offline
 * and idle state, raises StatusChanged and stores per-printer flags in an ini file. UpdateStatus
 * is the centre of this. It reads a status buffer through InnerUpdateStatus, sets the offline flag
 * from the result, updates the queue controller, starts or pauses the idle stopwatch and notifies
 * listeners after ResetCaches. WaitForStatus and its async form poll UpdateStatus at a fixed
 * interval until the exact wanted state appears or the time budget runs out. Derived classes
 * supply the status parser, the current state, and the driver and device details.
 */
namespace Torlafen.Print
{
    using Torlafen.Common.Ini;
    using Torlafen.Common.Logging;
    using Torlafen.Print.Connection;
    using Torlafen.Print.Connection.Status;
    using Torlafen.Print.Modules;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading.Tasks;

    /// <summary>
    /// Represents a printer.
    /// </summary>
    public abstract class TorlafenPrinter : ITorlafenPrinter, IDisposable
    {
        /// <summary>
        /// Starts as true, so the first poll that gets any result other than Offline logs that the
        /// printer came online.
        /// </summary>
        private bool _printerOffline = true;

        public event EventHandler StatusChanged;

        public bool IsTracingEnabled { get; private set; } = false;
        /// <summary>
        /// Runs only while the printer is online, idle and has no queued jobs; Stop pauses without
        /// resetting, so IdleTime is the idle time summed over all such periods since the printer
        /// was created.
        /// </summary>
        private Stopwatch IdleStopwatch { get; } = new Stopwatch();

        /// <summary>
        /// Gets the printer current status. Could be a cached copy if device
        /// is currently processing - future use.
        /// </summary>
        public abstract SystemStatus CurrentState { get; }
        
        public abstract DriverInfo Driver { get; }

        /// <summary>
        /// Gets the printer's current error list.
        /// </summary>
        public abstract IEnumerable<PrinterError> ErrorList { get; }

        public bool BlockUpdateStatus { get; set; }
        
        /// <summary>
        /// True when the state carries the Idle or CoverOpen flag and the queue is empty; because
        /// HasFlag is used, other flags set alongside these do not block sending.
        /// </summary>
        public bool CanSendCommands => (this.CurrentState.HasFlag(SystemStatus.Idle) || this.CurrentState.HasFlag(SystemStatus.CoverOpen))
            && !this.QueueController.IsJobsInQueue;

        public virtual string CodeName => this.GetType().Name;

        /// <summary>
        /// Gets or sets the interface to the driver, that can send buffers to 
        /// the printer.
        /// </summary>
        public IPrinterConnection Connection
        { get; set; }

        /// <summary>
        /// Gets the factory pre-defined enumerated type, used to distinguish and create
        /// printers.
        /// </summary>
        public abstract PrinterModel ModelType { get; }

        public abstract CoreChip CoreFirmware { get; }

        public abstract DeviceInfo DeviceInfo { get; }

        public abstract UsbSerialNumber UsbSerialNumber { get; }

        /// <summary>
        /// Gets or sets the printer name, also referred to as the transport port. Not changeable once set.
        /// </summary>
        public string PrinterName { get; protected set; }

        internal long IdleTime => this.IdleStopwatch.ElapsedMilliseconds;

        internal bool PrinterOffline
        {
            get => this._printerOffline;
            // Logs only on a real change, so repeated polls with the same result stay silent.
            set
            {
                if (this._printerOffline != value)
                {
                    if (value == true)
                    {
                        this.Trace.Info($"{this.PrinterName} went offline");
                    }
                    else
                    {
                        this.Trace.Info($"{this.PrinterName} came online");
                    }

                    // update the offline state
                    this._printerOffline = value;
                }
            }
        }

        /// <summary>
        /// Gets the trace interface to the application.
        /// </summary>
        internal ITrace Trace { get; }

        internal abstract ICartridgeValue DefaultCartridge { get; }

        internal abstract IStatus InternalStatus { get; }

        /// <summary>
        /// Turns on tracing a la TraceSource. This must be called when the printer is created.
        /// </summary>
        /// <param name="source">The source.</param>
        public void EnableTracing(TraceSource source)
        {
            // assign the source
            this.Trace.AssociateSource(source);

            // turn on tracing in the reader
            this.Connection.EnableTracing(source);

            this.IsTracingEnabled = true;
        }

        /// <summary>
        /// Gets the ability to print column data to the printer.
        /// </summary>
        public PrintModule Print { get; }

        /// <summary>
        /// Gets the ability to manipulate the order and cancel signals of print jobs.
        /// </summary>
        public IQueueController QueueController { get; }

        /// <summary>
        /// Two printers are considered equal if they have the same name and type.
        /// </summary>
        /// <param name="obj">Other printer object.</param>
        /// <returns>True if equal.</returns>
        public override bool Equals(object obj)
        {
            // Equality needs the same runtime type and the same name, so a derived printer never
            // equals a base-type printer with the same name.
            var compare = obj as TorlafenPrinter;

            // null and derived type check
            if (compare == null || obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.PrinterName == compare.PrinterName;
        }

        /// <summary>
        /// Required with override of equals/==.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // The hash uses only PrinterName, so two printers that are equal by Equals always hash
            // alike.
            return -837603044 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this.PrinterName);
        }

        /// <summary>
        /// Gets the specified ini value for this printer.
        /// </summary>
        /// <param name="key">The ini value to get.</param>
        /// <returns>True for "1", false otherwise.</returns>
        public bool GetIniValue(IniValue key)
        {
            // The path is the common application data folder, a fixed drivers subfolder, the
            // driver name, and the printer name with an .ini extension; the key is the enum
            // member's name in the settings section.
            IniFile iniFile = new IniFile(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PTI\Drivers\" + this.Driver.DriverName + @"\" + this.PrinterName + ".ini");
            string iniValue = iniFile.IniReadValue("settings", key.ToString());

            // Only the exact text "1" counts as true, so any other text, such as "0" or "true",
            // gives false.
            return iniValue == "1";
        }

        /// <summary>
        /// Sets the ini value.
        /// </summary>
        /// <param name="key">The key to update.</param>
        /// <param name="value">The value to assign.</param>
        public void SetIniValue(IniValue key, bool value)
        {
            IniFile iniFile = new IniFile(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PTI\Drivers\" + this.Driver.DriverName + @"\" + this.PrinterName + ".ini");
            // Writes "1" or "0", the two values GetIniValue tells apart.
            iniFile.IniWriteValue("settings", key.ToString(), value ? "1" : "0");
        }

        /// <summary>
        /// Updates the current state of the printer by reading new status byte array, 
        /// mapping and notifying listeners.
        /// </summary>
        /// <returns>True if status was updated.</returns>
        public bool UpdateStatus()
        {
            // While blocked, nothing is read, no state changes and no event fires.
            if (this.BlockUpdateStatus == true)
            {
                // currently blocked, no status updates permitted
                return false;
            }

            this.Trace.Verbose($"-- {this.CodeName}.UpdateStatus() --");
            ReceiveResult rResult = this.InnerUpdateStatus();
            // Any result other than Offline, including Fail, marks the printer as online.
            if (rResult == ReceiveResult.Offline)
                this.PrinterOffline = true;
            else
                this.PrinterOffline = false;

            // Update the QC for printers that just came online
            this.QueueController.Update();

            // The comparison with Idle is exact, so an Idle state combined with any other flag
            // pauses the idle stopwatch.
            if (!this.PrinterOffline && !this.QueueController.IsJobsInQueue && this.CurrentState == SystemStatus.Idle)
            {
                this.IdleStopwatch.Start();
            }
            else
            {
                this.IdleStopwatch.Stop();
            }

            // Only send notification if we did not time out
            if (rResult != ReceiveResult.Fail)
            {
                // Both Success and Offline raise StatusChanged; a Fail, such as a wrong-sized or
                // unparsable buffer, does not.
                this.OnStatusChanged();
            }

            var success = false;

            // Only a status that was fully read and parsed counts as success.
            if (rResult == ReceiveResult.Success)
            {
                success = true;
            }

            this.Trace.Verbose($"CurrentState={this.CurrentState}. UpdateStatus returning {success}");
            return success;
        }

        /// <summary>
        /// Waits for status.
        /// </summary>
        /// <param name="waitFor">The wait for.</param>
        /// <param name="millisecondTimeout">The millisecond timeout.</param>
        /// <returns>True if wait-for status was found, false if the timeout was reached.</returns>
        public bool WaitForStatus(SystemStatus waitFor, double millisecondTimeout = 5000.0d)
        {
            // The budget drops by WaitBetweenStatus, 1000 ms, on each pass whatever the poll took,
            // so 5000 allows five polls and 2500 allows three (at 2500, 1500 and 500); a zero or
            // negative timeout returns false with no poll.
            while (millisecondTimeout > 0.0d)
            {
                try
                {
                    if (this.UpdateStatus())
                    {
                        // CurrentState must equal waitFor exactly, flags included, and it is
                        // checked only after a successful poll; an exception from a poll is caught
                        // and the loop goes on.
                        if (this.CurrentState == waitFor)
                            return true;
                    }
                }
                catch (Exception)
                {

                }

                System.Threading.Thread.Sleep(this.WaitBetweenStatus);
                millisecondTimeout -= this.WaitBetweenStatus;
            }

            return false;
        }

        public async Task<bool> WaitForStatusAsync(SystemStatus waitFor, double millisecondTimeout = 5000.0d)
        {
            while (millisecondTimeout > 0.0d)
            {
                try
                {
                    // UpdateStatus runs on the thread pool and the pause uses Task.Delay, so the
                    // calling thread is not blocked; the timing works as in WaitForStatus.
                    if (await Task.Run(() => this.UpdateStatus()))
                    {
                        if (this.CurrentState == waitFor)
                            return true;
                    }
                }
                catch (Exception)
                {

                }

                await Task.Delay(this.WaitBetweenStatus);
                millisecondTimeout -= this.WaitBetweenStatus;
            }

            return false;
        }

        /// <summary>
        /// Gets or sets the wait between status.
        /// </summary>
        private int WaitBetweenStatus
        {
            get;
            set;
        } = 1000;

        /// <summary>
        /// Initializes a new instance of the <see cref="TorlafenPrinter"/> class.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <param name="connection">The connection port that will be used to communicate with this printer.</param>
        /// <param name="traceSource">The trace source.</param>
        internal TorlafenPrinter(string printerName, IPrinterConnection connection, TraceSource traceSource)
        {
            // Connection must be set before EnableTracing below, which passes the source on to it;
            // Trace is created first for the same reason.
            this.PrinterName = printerName ?? throw new ArgumentNullException(nameof(printerName));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            this.Trace = new PrinterTracer(this.PrinterName);
            // traceSource is the manager's Source, which may be null if tracing was never enabled
            // there; IsTracingEnabled is set to true either way.
            this.EnableTracing(traceSource);

            this.Print = new PrintModule(new DevModeFactory());
            this.QueueController = new SynchPrintQueue(this.PrinterName, this.Trace);
        }

        protected abstract void ResetCaches();

        private void OnStatusChanged()
        {
            // Caches are dropped before handlers run, so a derived class does not keep values
            // taken from the previous status.
            this.ResetCaches();
            this.StatusChanged?.Invoke(this, new EventArgs());
        }

        private ReceiveResult InnerUpdateStatus()
        {
            byte[] bytes = null;
            // Asks for 50 bytes more than the status size but accepts only an exact match, so with
            // a size of 20 the read allows up to 70 bytes, and anything other than 20 is a Fail.
            ReceiveResult result = this.Connection.ReceiveBytes(this.InternalStatus.Size + 50, ref bytes);
            if (result != ReceiveResult.Success)
            {
                return result;
            }

            // check to see if we have proper number of bytes
            if (bytes.Length != this.InternalStatus.Size)
            {
                this.Trace.Verbose($"Incorrect status size. Actual={bytes.Length} Expected={this.InternalStatus.Size}");
                return ReceiveResult.Fail;
            }

            // A parser that returns false and one that throws InvalidStatusException both become
            // Fail; any other exception propagates to the caller of UpdateStatus.
            try
            {
                // Map status. If parsing fails, log it and report failure
                if (!this.InternalStatus.ParseBytes(bytes))
                {
                    this.Trace.Verbose($"Failed to parse status");
                    return ReceiveResult.Fail;
                }
            }
            catch (InvalidStatusException)
            {
                this.Trace.Verbose($"Failed to parse status - InvalidStatusException");
                return ReceiveResult.Fail;
            }

            // original status received and parsed successfully
            return ReceiveResult.Success;

        }

        public void Dispose() {
            // Removing all subscribers stops further notifications; the queue controller is the
            // SynchPrintQueue created in the constructor.
            this.StatusChanged = null;
            (this.QueueController as SynchPrintQueue).Dispose();
        }
    }
}
