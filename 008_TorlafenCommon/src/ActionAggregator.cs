/*
 * Debounces an action: each update restarts a one-shot timer, and the callback runs FinalAction on
 * the latest value only after Interval passes with no further update. Subclasses store the value,
 * expose it through HasValue and SetValueEmpty, and call UpdateTimer from their setters. The
 * callback reports its outcome through State and ActionElapsed. It tries again after another
 * Interval when execution is blocked or the action returns false. It clears the value on success
 * or on an exception. Volatile flags coordinate UpdateTimer with the callback, which runs on a
 * thread-pool thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Torlafen.Common
{
    public abstract class ActionAggregator
    {
        private readonly Timer _aggregateTimer;

        /// <summary>
        /// True while the callback runs; updates that arrive then are only recorded in
        /// _pendingUpdate and do not rearm the timer.
        /// </summary>
        private volatile bool _timerElapsing;
        private volatile bool _updatingTimer;
        private volatile bool _pendingUpdate;

        protected ActionAggregator(Func<bool> canExecute)
        {
            CanExecute = canExecute ?? (() => true);

            // Due time and period of -1 create the timer disarmed, so nothing fires until Start.
            _aggregateTimer = new Timer(AggregateTimer_Elapsed, null, -1, -1);
            Interval = TimeSpan.FromMilliseconds(500);
        }

        public TimeSpan Interval { get; set; }
        public event EventHandler ActionElapsed;

        public AggregatorState State { get; private set; } = AggregatorState.AllChangesSaved;

        /// <summary>
        ///     Returns true if the aggregator has a value and is aggregating
        /// </summary>
        public bool IsEditing => HasValue();

        private Func<bool> CanExecute { get; }

        public void Cancel()
        {
            SetValueEmpty();
            State = AggregatorState.AllChangesSaved;
        }

        protected void UpdateTimer()
        {
            if(_timerElapsing)
            {
                _pendingUpdate = true;
                return;
            }

            _updatingTimer = true;

            try
            {
                if(HasValue())
                {
                    Start();

                    State = AggregatorState.Editing;
                }
            }
            finally
            {
                _updatingTimer = false;
            }
        }

        private async void AggregateTimer_Elapsed(object _)
        {
            _timerElapsing = true;
            _pendingUpdate = false;
            // Waits for an UpdateTimer call that is already past its flag check, so its Start
            // cannot rearm the timer after the Change below disarms it.
            while(_updatingTimer)
                await Task.Delay(25);
            _aggregateTimer.Change(-1, -1);

            var restart = false;

            try
            {
                if(!HasValue())
                {
                    State = AggregatorState.AllChangesSaved;
                    return;
                }

                if(CanExecute())
                    if(await FinalAction())
                    {
                        State = AggregatorState.AllChangesSaved;

                        // A value set while FinalAction ran is kept, so it is saved on the next
                        // run instead of being discarded.
                        if(!_pendingUpdate)
                            SetValueEmpty();
                    }
                    else
                    {
                        State = AggregatorState.ActionFailed;
                        restart = true;
                    }
                else
                {
                    State = AggregatorState.WaitUntilExecuteAvailable;
                    restart = true;
                }
            }
            catch
            {
                State = AggregatorState.UnexpectedError;

                // Clearing the value here also marks a pending update through the setter, but the
                // HasValue checks below keep the timer from restarting.
                SetValueEmpty();
            }
            finally
            {
                ActionElapsed?.Invoke(this, new EventArgs());

                // With a 500 ms interval, a value set while the action ran marks an update as
                // pending, so the timer is rearmed and fires 500 ms after this point.
                if(_pendingUpdate && HasValue())
                {
                    State = AggregatorState.Editing;
                    restart = true;
                }

                if(restart && HasValue())
                    Start();

                _timerElapsing = false;
            }
        }

        private void Start()
        {
            // Period -1 makes the timer fire once, and each call pushes the due time back: updates
            // at 0 and 300 ms with a 500 ms interval fire only at 800 ms.
            _aggregateTimer.Change(Interval, TimeSpan.FromMilliseconds(-1));
        }

        protected abstract Task<bool> FinalAction();
        protected abstract bool HasValue();

        protected abstract void SetValueEmpty();
    }
}
