using System;
using System.Timers;
using TelmeZo.Infrastructure.Interfaces;

namespace TelmeZo.Infrastructure
{
    public class SchedulerTimer : ISchedulerTimer
    {
        /// <summary>
        /// The timer.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer();
       
        /// <summary>
        /// Returns 0 after Stop, since stopping releases the timer.
        /// </summary>
        public double Interval
        {
            get
            {
                if (timer != null)
                {
                    return timer.Interval;
                }

                return 0;
            }
        }

        /// <summary>
        /// Occurs when scheduler elapsed.
        /// </summary>
        public event EventHandler<SchedulerEventArgs> SchedulerElapsed;

        /// <summary>
        /// Start the scheduler
        /// </summary>
        /// <param name="interval">The scheduler time interval.</param>
        public void Start(double interval)
        {
            // Restarting tears down the old timer so a fresh one is built with the new interval
            // and Elapsed is never subscribed twice.
            if (timer != null)
            {
                StopTimer();
            }

            if (timer == null)
            {
                // Always true here after StopTimer, so every Start builds a new timer with the
                // given interval.
                timer = new System.Timers.Timer(interval);
            }

            // AutoReset and the handler are set just after starting; an interval shorter than that
            // gap could fire once before the handler is attached.
            timer.Start();
            timer.AutoReset = true;
            timer.Elapsed += Timer_Elapsed;
        }

        /// <summary>
        /// Stop the timer.
        /// </summary>
        public void Stop()
        {
            if (timer != null)
            {
                StopTimer();
            }
        }

        /// <summary>
        /// Called when [timer elapsed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs" /> instance containing the event data.</param>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers raises Elapsed on a thread pool thread, so subscribers must marshal to
            // the UI thread themselves.
            SchedulerElapsed?.Invoke(this, new SchedulerEventArgs { SignalTime = e.SignalTime });
        }

        /// <summary>
        /// Stops the timer.
        /// </summary>
        private void StopTimer()
        {
            // Unhooking before disposal stops the handler from keeping this instance reachable
            // through the timer.
            timer.Elapsed -= Timer_Elapsed;
            timer.Stop();
            timer.Dispose();
            // Null marks the stopped state that Interval, Start and Stop all check.
            timer = null;
        }
    }

    /// <summary>
    /// Scheduler Event Args.
    /// </summary>
    public class SchedulerEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the signal time.
        /// </summary>
        /// <value>The signal time.</value>
        public DateTime SignalTime { get; set; }
    }
}
