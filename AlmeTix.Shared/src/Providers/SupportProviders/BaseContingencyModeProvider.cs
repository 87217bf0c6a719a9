using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Essentials;

namespace AlmeTix.Shared.Providers.SupportProviders
{
    /// <summary>
    /// Works out whether the app is in contingency (a state forced by the app, or no internet)
    /// and asks the platform to show or hide the contingency screen. Platforms supply the showing
    /// and hiding.
    /// </summary>
    public abstract class BaseContingencyModeProvider : IContingencyModeProvider
    {
        private ContingencyState? _forcedState;

        protected BaseContingencyModeProvider(IEssentials essentials, IClientSession clientSession, ITinyMessengerHub messenger)
        {
            Essentials = essentials;
            ClientSession = clientSession;
            Messenger = messenger;

            Essentials.ConnectivityChanged += Essentials_ConnectivityChanged;
        }

        protected IEssentials Essentials { get; }

        protected IClientSession ClientSession { get; }

        protected ITinyMessengerHub Messenger { get; }

        /// <summary>
        /// A forced state wins; otherwise no internet access is a contingency of its own.
        /// </summary>
        public ContingencyState State
        {
            get
            {
                if (_forcedState.HasValue)
                {
                    return _forcedState.Value;
                }

                return Essentials.GetNetworkAccess() == NetworkAccess.Internet ? ContingencyState.NoIssue : ContingencyState.NoInternet;
            }
        }

        public void ForceState(ContingencyState state)
        {
            _forcedState = state;
            ShowOrHideIfNeeded();
        }

        public void RemoveForcedState()
        {
            _forcedState = null;
            ShowOrHideIfNeeded();
        }

        public void ShowOrHideIfNeeded()
        {
            if (State == ContingencyState.NoIssue)
            {
                HideIfNeeded();
            }
            else
            {
                ShowIfNeeded();
            }
        }

        public abstract bool IsViewInHierarchy();

        /// <summary>
        /// Run again each time the internet comes back, so what failed offline is retried.
        /// </summary>
        protected abstract Task AttemptInitAsync();

        protected abstract void ShowIfNeeded();

        protected abstract void HideIfNeeded();

        private async void Essentials_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            var isConnected = e.NetworkAccess == NetworkAccess.Internet;
            Messenger.Publish(new ConnectionChangedMessage(isConnected));

            if (isConnected)
            {
                await AttemptInitAsync();
            }

            ShowOrHideIfNeeded();
        }
    }
}
