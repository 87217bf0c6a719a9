/*
 * Keeps the client session's content config refreshed on a scheduler timer. The constructor
 * subscribes to the timer's elapsed event, and callers start or stop the timer. After each refresh
 * that completes without fault, the handler reads the repeat interval from the new config and
 * restarts the timer only when that interval differs from the current one.
 */
using TelmeZo.Infrastructure.Interfaces;
using System;
using AlmeTix.Shared;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Providers;
using Xamarin.Forms;

namespace TelmeZo.Infrastructure
{
    public class CatalogueContentVersionTimers
    {
        private readonly ISchedulerTimer _schedulerTimer;
        private readonly IClientSession _clientSession;

        public CatalogueContentVersionTimers(ISchedulerTimer scheduler, IClientSession clientSession)
        {
            _schedulerTimer = scheduler;
            _clientSession = clientSession;
            _schedulerTimer.SchedulerElapsed += Timer_SchedulerElapsed;
        }

        public void StartContentVersionUpdateTimers(double interval)
        {
            _schedulerTimer.Start(interval);
        }

        public void StopContentVersionUpdateTimers()
        {
            _schedulerTimer.Stop();
        }

        /// <summary>
        /// async void, so callers cannot await it. The update task is run through
        /// TaskRunner.RunSafe, and its status is checked afterwards instead of relying on an
        /// exception.
        /// </summary>
        private async void Timer_SchedulerElapsed(object sender, SchedulerEventArgs e)
        {
            var UpdateTask = _clientSession.UpdateContentConfig(string.Empty, false);
            await TaskRunner.RunSafe(UpdateTask);
            if(UpdateTask.IsCompleted && !UpdateTask.IsFaulted)
            {
                if (!double.TryParse(
                        _clientSession.ContentConfig?.RepeatContentVersionCallIn,
                        out double repeateContentVersion))
                {
                    // A missing or unparsable value falls back to 300000. For example, "60000"
                    // parses to 60000, while null gives 300000.
                    repeateContentVersion = 300000d;
                }
                // Skipping an equal interval avoids restarting the timer on every tick.
                if (repeateContentVersion != _schedulerTimer?.Interval)
                {
                    StartContentVersionUpdateTimers(repeateContentVersion);
                }
            }

        }
    }
}
