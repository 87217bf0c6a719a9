/*
 * Drives a countdown banner for a product. A request message or call records the dash-formatted
 * item number and asks the decision service for content, and a separate end-time message starts a
 * one-second timer whose ticks refresh or dismiss the view. The view supplies the PresentView,
 * UpdateView and DismissView callbacks and reads ShouldShow and TimeRemainingString. Subscriptions
 * are made in the constructor, dropped by Pause and restored by Resume, so a paused instance
 * ignores new messages.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Extensions;
using TelmeZo.Infrastructure;
using TelmeZo.Messages;
using TelmeZo.Messages.Monetate;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Models.Monetate;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Interfaces;

namespace TelmeZo.ViewModels.CountdownTimer
{
    public class CountdownTimerViewModel : BaseViewModel
    {
        private const int UPDATE_TIMER_INTERVAL = 1000; //1000 milliseconds = 1 second

        /// <summary>
        /// Null whenever no countdown is active; ShouldShow reports whether it exists, and only
        /// StartSystemTimer creates it.
        /// </summary>
        private Timer systemTimer;
        private TinyMessageSubscriptionToken timerEndMessageSubscriptionToken;
        private TinyMessageSubscriptionToken requestTimerMessageSubscriptionToken;
        /// <summary>
        /// Parsing a text that carries an offset with no style flags yields local time, which
        /// matches the DateTime.Now comparisons made against this field.
        /// </summary>
        private DateTime endTime = DateTime.Now;
        private readonly IStringProvider _stringProvider = Ioc.Default.GetRequiredService<IStringProvider>();
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private readonly IMonetateService _monetateService = Ioc.Default.GetRequiredService<IMonetateService>();

        /// <summary>
        /// The view callbacks are invoked with ?., so unset ones are skipped; UpdateView and
        /// DismissView may fire on the timer's thread-pool thread.
        /// </summary>
        public Action PresentView { get; set; }

        public Action DismissView { get; set; }

        public Action UpdateView { get; set; }

        public string ItemNumber { get; set; }


        public CountdownTimerViewModel()
        {
            systemTimer = null;
            SubscribeToListeners();
        }

        ~CountdownTimerViewModel()
        {
            UnsubscribeToListeners();
            StopSystemTimer();
        }

        public bool ShouldShow
        {
            get
            {
                return systemTimer != null;
            }
        }

        /// <summary>
        /// Formats the hours, minutes and seconds of the remaining span with the provider's format
        /// string; days are not included, so 26 hours left shows 2 hours. Empty while the timer is
        /// missing or paused.
        /// </summary>
        public string TimeRemainingString
        {
            get
            {
                if (systemTimer != null && systemTimer.Enabled == true)
                {
                    TimeSpan timeRemaining = endTime - DateTime.Now;
                    return string.Format(_stringProvider.CountDownTimersTimeRemainingString, timeRemaining.Hours, timeRemaining.Minutes, timeRemaining.Seconds);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// A decision request is made only for a new item, compared after dashes are added; the
        /// number is stored before the await, so a repeat call for the same item during the request
        /// does nothing.
        /// </summary>
        public async Task RequestCountdownTimer(string itemNumber)
        {
            if (ItemNumber != itemNumber.AddDashesInItemCode())
            {
                ItemNumber = itemNumber.AddDashesInItemCode();
                var decisionResponse = await _monetateService.GetDecisionResponse(MonetatePageType.searchResults, ItemNumber);
                _monetateService.FilterCountdownTimerContent(decisionResponse);
            }
        }

        /// <summary>
        /// Expects day/month/year, 24-hour time and an offset. A time already in the past still
        /// counts as valid: the timer starts, the immediate Update stops it and dismisses,
        /// ShouldShow is then false so PresentView is skipped, and true is still returned. When the
        /// feature is off or parsing fails, any running timer is stopped and the view dismissed.
        /// </summary>
        public bool SetEndTime(string endtime)
        {
            bool isEndTimeValidAndFutureDate = DateTime.TryParseExact(endtime, "dd/MM/yyyy HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime dateTimeValue);

            if (_featureService.IsFeatureActive("CountDownTimers") && isEndTimeValidAndFutureDate == true)
            {
                endTime = dateTimeValue;
                StartSystemTimer();
                Update();

                if (ShouldShow == true)
                {
                    PresentView?.Invoke();
                }
                return true;
            }
            else
            {
                StopSystemTimer();
                DismissView?.Invoke();
            }

            return false;
        }

        /// <summary>
        /// The timer object is kept, so ShouldShow stays true while paused.
        /// </summary>
        public void Pause()
        {
            PauseSystemTimer();
            UnsubscribeToListeners();
        }

        /// <summary>
        /// Refreshes straight away so the view catches up with time passed while paused, or is
        /// dismissed if the deadline went by.
        /// </summary>
        public void Resume()
        {
            ResumeSystemTimer();
            SubscribeToListeners();
            Update();
        }

        /// <summary>
        /// Returns true while time remains; a negative remainder disposes the timer and dismisses,
        /// while exactly zero still counts as remaining.
        /// </summary>
        public bool Update()
        {
            if (systemTimer != null)
            {
                DateTime nowTime = DateTime.Now;
                double secondsRemaining = (endTime - nowTime).TotalSeconds;

                if (secondsRemaining < 0)
                {
                    StopSystemTimer();
                    DismissView?.Invoke();
                    return false;
                }
                else
                {
                    UpdateView?.Invoke();
                }

                return true;
            }

            return false;
        }

        public void TermsAndConditionsLinkClicked(string section)
        {
            TelmeZo.Infrastructure.MessageHub.Current.PublishAsync(new HelpMessage(section));
        }

        #region Listeners
        /// <summary>
        /// The null checks keep one subscription per message type, since both the constructor and
        /// Resume call this.
        /// </summary>
        public void SubscribeToListeners()
        {
            if (timerEndMessageSubscriptionToken == null)
            {
                timerEndMessageSubscriptionToken = MessageHub.Current.Subscribe<CountdownTimerEndTimeMessage>(CountdownTimerEndTimeMessageReceived);
            }

            if(requestTimerMessageSubscriptionToken == null)
            {
                requestTimerMessageSubscriptionToken = MessageHub.Current.Subscribe<RequestCountdownTimer>(RequestCountdownTimerMessageReceived);
            }
        }

        public void UnsubscribeToListeners()
        {
            if (timerEndMessageSubscriptionToken != null)
            {
                MessageHub.Current.Unsubscribe<CountdownTimerEndTimeMessage>(timerEndMessageSubscriptionToken);
                timerEndMessageSubscriptionToken = null;
            }

            if (requestTimerMessageSubscriptionToken != null)
            {
                MessageHub.Current.Unsubscribe<RequestCountdownTimer>(requestTimerMessageSubscriptionToken);
                requestTimerMessageSubscriptionToken = null;
            }
        }

        void CountdownTimerEndTimeMessageReceived(CountdownTimerEndTimeMessage message)
        {
            SetEndTime(message.CountdownEndTime);
        }

        void RequestCountdownTimerMessageReceived(RequestCountdownTimer message)
        {
            RequestCountdownTimer(message.ProductItemNumber);
        }
        #endregion

        #region Timers
        /// <summary>
        /// Nulling the field after disposal is what makes ShouldShow false.
        /// </summary>
        private void StopSystemTimer()
        {
            if (systemTimer != null)
            {
                systemTimer.Close();
                systemTimer.Elapsed -= SystemTimer_Elapsed;
                systemTimer.Dispose();
                systemTimer = null;
            }
        }

        /// <summary>
        /// An existing timer is reused and only restarted; a new one ticks every second and
        /// repeats.
        /// </summary>
        private void StartSystemTimer()
        {
            if (systemTimer == null)
            {
                systemTimer = new Timer(UPDATE_TIMER_INTERVAL);
                systemTimer.Elapsed += SystemTimer_Elapsed;
                systemTimer.AutoReset = true;
            }

            systemTimer.Start();
        }

        private void ResumeSystemTimer()
        {
            if (systemTimer?.Enabled == false)
            {
                systemTimer.Start();
            }
        }

        private void PauseSystemTimer()
        {
            if (systemTimer?.Enabled == true)
            {
                systemTimer.Stop();
            }
        }

        #endregion

        #region Timer Events
        /// <summary>
        /// Runs on the timer's thread, so Update and any view callbacks it triggers run off the UI
        /// thread.
        /// </summary>
        private void SystemTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Update();
        }
        #endregion
    }
}
