/*
 * Debounces a series of values so an action runs once with the latest value after input has been
 * quiet for Interval milliseconds. Each non-null assignment to LastValue restarts a
 * System.Timers.Timer; when it elapses on a pool thread, the handler runs the action under the
 * same lock, updates State, raises ActionElapsed and restarts the timer if the value still needs
 * saving.
 */
using System;
using System.Timers;

namespace Torlafen.Common
{
    internal class ActionAggregator<TAction> where TAction : struct
    {
        private readonly Func<TAction, bool> _finalAction;
        private TAction? _lastValue;

        public AggregatorState State { get; private set; } = AggregatorState.AllChangesSaved;

        /// <summary>
        /// canExecute defaults to always true, and the interval starts at 500 ms.
        /// </summary>
        public ActionAggregator(Func<TAction, bool> finalAction, Func<bool> canExecute = null)
        {
            _finalAction = finalAction;
            CanExecute = canExecute ?? (() => true);
            Interval = 500;
            _aggregateTimer.Elapsed += AggregateTimer_Elapsed;
        }

        private readonly Timer _aggregateTimer = new Timer();
        private readonly object _timerLock = new object();

        public double Interval
        {
            get => _aggregateTimer.Interval;
            set => _aggregateTimer.Interval = value;
        }

        public event EventHandler ActionElapsed;

        public bool IsEditing => LastValue != null;
        private Func<bool> CanExecute { get; }

        public TAction? LastValue
        {
            get => _lastValue;
            // Example with the default 500 ms: values set at 0, 200 and 400 ms keep restarting the
            // timer, so the action runs once, about 900 ms in, with the last value; assigning null
            // stops the timer without changing State.
            set
            {
                lock (_timerLock)
                {
                    _aggregateTimer.Stop();
                    if (value != null)
                    {
                        _aggregateTimer.Start();
                        State = AggregatorState.Editing;
                    }


                    if (!_lastValue.Equals(value))
                    {
                        _lastValue = value;
                    }
                }
            }
        }

        public void Cancel()
        {
            LastValue = null;
            State = AggregatorState.AllChangesSaved;
        }

        private void AggregateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _aggregateTimer.Stop();
            lock (_timerLock)
            {
                var couldntExecute = false;
                // A value cleared while the timer was pending ends here as AllChangesSaved,
                // without raising ActionElapsed.
                if (LastValue == null)
                {
                    State = AggregatorState.AllChangesSaved;
                    return;
                }
                try
                {
                    if (CanExecute())
                    {
                        if (_finalAction((TAction)LastValue))
                        {
                            State = AggregatorState.AllChangesSaved;
                            // Clearing re-enters the setter on the same thread; the lock is
                            // re-entrant, and a null value leaves the timer stopped.
                            LastValue = null;
                        }
                        else
                        {
                            State = AggregatorState.ActionFailed;
                            couldntExecute = true;
                        }
                    }
                    else
                    {
                        State = AggregatorState.WaitUntilExecuteAvailable;
                        couldntExecute = true;
                    }
                }
                catch
                {
                    // Any exception from CanExecute or the action drops the pending value, so it
                    // is not retried.
                    State = AggregatorState.UnexpectedError;
                    LastValue = null;
                }
                finally
                {
                    ActionElapsed?.Invoke(this, new EventArgs());
                    // A failed or deferred value is tried again one Interval later, but only while
                    // a value is still pending.
                    if (couldntExecute && LastValue != null)
                    {
                        _aggregateTimer.Start();
                    }
                }
            }
        }
    }
}
