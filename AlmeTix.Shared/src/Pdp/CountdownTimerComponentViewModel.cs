using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    /// <summary>
    /// The offer countdown of the product page: counts down to the Monetate content's
    /// CountdownEndTime (UTC), once a second while the page is shown, and hides when it passes.
    /// </summary>
    public class CountdownTimerComponentViewModel : BasePdpComponentViewModel
    {
        private readonly IStringProvider _stringProvider;
        private bool _isTimerRunning;
        private string _timeRemainingText;

        public CountdownTimerComponentViewModel(IPdpContext context, ILoggingProvider loggingProvider, IStringProvider stringProvider)
            : base(context, loggingProvider)
        {
            _stringProvider = stringProvider;
            if (Context?.Monetate != null)
            {
                Context.Monetate.PropertyChanged += OnMonetatePropertyChanged;
            }
        }

        public string CountdownText => _stringProvider.CountdownTimersCountdownText;

        public string DescriptionText => _stringProvider.CountDownTimersDescriptionText;

        public string TermsAndConditionsText => _stringProvider.CountDownTimersTermsAndConditionsText;

        public string TimeRemainingText
        {
            get => _timeRemainingText;
            private set => SetProperty(ref _timeRemainingText, value);
        }

        public override bool IsVisible => TimeRemaining > TimeSpan.Zero;

        private TimeSpan TimeRemaining =>
            DateTime.TryParse(Context?.Monetate?.MonetatePageContent?.CountdownEndTime, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var endTime)
                ? endTime - DateTime.UtcNow
                : TimeSpan.Zero;

        public override Task OnHostAppearingAsync()
        {
            StartTimer();
            return Task.CompletedTask;
        }

        public override Task OnHostDisappearingAsync()
        {
            _isTimerRunning = false;
            return Task.CompletedTask;
        }

        private void OnMonetatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IMonetateSharedService.MonetatePageContent))
            {
                StartTimer();
            }
        }

        private void StartTimer()
        {
            if (!Tick() || _isTimerRunning)
            {
                return;
            }

            _isTimerRunning = true;
            Device.StartTimer(TimeSpan.FromSeconds(1), () => _isTimerRunning = _isTimerRunning && Tick());
        }

        /// <summary>
        /// Shows the time left; false once there is none.
        /// </summary>
        private bool Tick()
        {
            var remaining = TimeRemaining;
            OnPropertyChanged(nameof(IsVisible));
            if (remaining <= TimeSpan.Zero)
            {
                return false;
            }

            TimeRemainingText = string.Format(_stringProvider.CountDownTimersTimeRemainingString, (int)remaining.TotalHours, remaining.Minutes, remaining.Seconds);
            return true;
        }
    }
}
