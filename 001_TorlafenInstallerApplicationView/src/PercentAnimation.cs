/*
 * Moves a percentage from a start value toward a target in timed steps, raising Progress with each
 * new value. StartAnimation fires the first tick at once. Each tick advances CurrentPercent and,
 * until the target is reached, QueueProgressTick asks the rate delegate for a speed and rearms the
 * one-shot timer with a step and delay derived from it. All state is read and written under
 * TimerLock, and Progress is raised on a timer thread while that lock is held.
 */
using System;
using System.Threading;

namespace Torlafen.Installer.Application.ViewModel
{
    public class PercentAnimation : IDisposable
    {
        public double MaximumRate { get; set; } = 0.0003;
        public double MinimumStepSize { get; } = 0.01;

        public int MinimumTickLengthMilliseconds { get; } = 20;
        private object TimerLock { get; } = new object();

        public PercentAnimation(double from, double to, RateCalculationDelegate rateCalculation)
        {
            From = from;
            To = to;
            CurrentPercent = From;
            RateCalculation = rateCalculation;
            Timer = new Timer(ProgressTick);
        }

        public event EventHandler<double>? Progress;

        public void Dispose()
        {
            lock (TimerLock)
            {
                IsDisposed = true;
                Timer.Dispose();
            }
        }

        public double CurrentPercent { get; set; }
        public double From { get; }
        public bool IsAnimating { get; private set; }
        public RateCalculationDelegate RateCalculation { get; private set; }
        public double To { get; private set; }
        private double NextStepSizeDue { get; set; }
        private Timer Timer { get; }
        private bool IsDisposed { get; set; }

        /// <summary>
        /// Slows as the value nears the target: 0.0003 per millisecond at the start, 0.00015
        /// halfway, and 0 at the target.
        /// </summary>
        public static double InvertedProximityRateCalculation(double current, double from, double to)
        {
            return 0.0003 * (1 - ((current - from) / (to - from)));
        }

        /// <summary>
        /// Returns a constant for a given range. From 0 to 1 gives (0.7 + 0.1) * 1000 = 800, far
        /// above the 0.0005 threshold, so the first tick clamps straight to To.
        /// </summary>
        public static double StaticRate(double current, double from, double to)
        {
            return ((0.7 * (to - from)) + 0.1) * 1000;
        }

        public void StartAnimation()
        {
            QueueProgressTick(CurrentPercent, true);
        }

        public void StopAnimation()
        {
            lock (TimerLock)
            {
                Timer.Change(Timeout.Infinite, Timeout.Infinite);
                IsAnimating = false;
            }
        }

        /// <summary>
        /// The next scheduled tick picks up the new target and rate. An animation that has already
        /// stopped stays stopped until StartAnimation is called again.
        /// </summary>
        public void UpdateToValue(double newToValue, RateCalculationDelegate newRateCalculation)
        {
            lock (TimerLock)
            {
                if (To != newToValue)
                {
                    To = newToValue;
                }

                if (RateCalculation != newRateCalculation)
                {
                    RateCalculation = newRateCalculation;
                }
            }
        }

        private void ProgressTick(object? state)
        {
            lock (TimerLock)
            {
                if (IsDisposed)
                {
                    return;
                }

                // Takes a full step only if it does not pass To; otherwise the value is clamped to
                // To so it never overshoots.
                if (CurrentPercent <= To - NextStepSizeDue)
                {
                    CurrentPercent += NextStepSizeDue;
                }
                else if (CurrentPercent < To)
                {
                    CurrentPercent = To;
                }

                // Rounding keeps repeated 0.01 steps from drifting through floating-point error,
                // so the value can land exactly on To.
                CurrentPercent = Math.Round(CurrentPercent, 2);
                Progress?.Invoke(this, CurrentPercent);

                if (CurrentPercent < To)
                {
                    QueueProgressTick(CurrentPercent, false);
                }
                else
                {
                    // TimerLock is re-entrant, so taking it again inside StopAnimation does not
                    // block this tick.
                    StopAnimation();
                }
            }
        }

        private void QueueProgressTick(double current, bool start)
        {
            lock (TimerLock)
            {
                IsAnimating = true;
                var rateScore = RateCalculation(current, From, To);
                // This is the threshold rate at which the smallest step fits the shortest tick:
                // 0.01 / 20 = 0.0005 per millisecond.
                var percentScore = MinimumStepSize / MinimumTickLengthMilliseconds;

                double stepSize;
                int time;

                // Faster rates keep the 20 ms tick and enlarge the step, while slower rates keep
                // the 0.01 step and lengthen the delay. A rate of 0.0003 gives round(0.01 /
                // 0.0003) = 33 ms.
                if (rateScore == percentScore)
                {
                    stepSize = MinimumStepSize;
                    time = MinimumTickLengthMilliseconds;
                }
                else if (rateScore > percentScore)
                {
                    stepSize = rateScore * MinimumTickLengthMilliseconds;
                    time = MinimumTickLengthMilliseconds;
                }
                else if (rateScore < percentScore)
                {
                    stepSize = MinimumStepSize;
                    time = (int)Math.Round(MinimumStepSize / rateScore, 0);
                }
                else
                {
                    // Reached only when the rate is NaN, since NaN fails every comparison.
                    throw new NotImplementedException("This isn't possible");
                }

                NextStepSizeDue = stepSize;

                if (start)
                {
                    Timer.Change(0, Timeout.Infinite);
                }
                else
                {
                    Timer.Change(time, Timeout.Infinite);
                }
            }
        }
    }
}
