using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.ViewModels;

namespace AlmeTix.Shared.Home
{
    /// <summary>
    /// The newsletter signup on the home screen: a valid email address is subscribed through the
    /// order service, and the session remembers that the customer has subscribed.
    /// </summary>
    public class SubscribeViewModel : BaseViewModel
    {
        private readonly IOrderService _orderService;
        private readonly IEmailValidationProvider _emailValidationProvider;
        private readonly IClientSession _clientSession;
        private string _email;
        private bool _isSubscribing;
        private bool _hasFailed;

        public SubscribeViewModel(IOrderService orderService, IEmailValidationProvider emailValidationProvider, IClientSession clientSession,
            IStringProvider stringProvider)
        {
            _orderService = orderService;
            _emailValidationProvider = emailValidationProvider;
            _clientSession = clientSession;
            EmailPlaceholderText = stringProvider.SubscribeEmail;
            SubscribeCommand = new AsyncRelayCommand(SubscribeAsync, () => IsEmailValid && !IsSubscribing);
        }

        public string EmailPlaceholderText { get; }

        public string Email
        {
            get => _email;
            set
            {
                if (SetProperty(ref _email, value))
                {
                    OnPropertyChanged(nameof(IsEmailValid));
                    ((AsyncRelayCommand)SubscribeCommand).NotifyCanExecuteChanged();
                }
            }
        }

        public bool IsEmailValid => !string.IsNullOrWhiteSpace(Email) && _emailValidationProvider.ValidateEmailAddress(Email);

        public bool IsSubscribing
        {
            get => _isSubscribing;
            private set => SetProperty(ref _isSubscribing, value);
        }

        public bool HasSubscribed => _clientSession.HasSubscribedToNewsletter;

        public bool HasFailed
        {
            get => _hasFailed;
            private set => SetProperty(ref _hasFailed, value);
        }

        public ICommand SubscribeCommand { get; }

        private async Task SubscribeAsync()
        {
            IsSubscribing = true;
            ((AsyncRelayCommand)SubscribeCommand).NotifyCanExecuteChanged();
            try
            {
                var subscribed = await _orderService.UpdateSubscribeToNewsletter(Email, true);
                HasFailed = !subscribed;
                if (subscribed)
                {
                    _clientSession.HasSubscribedToNewsletter = true;
                    OnPropertyChanged(nameof(HasSubscribed));
                }
            }
            finally
            {
                IsSubscribing = false;
                ((AsyncRelayCommand)SubscribeCommand).NotifyCanExecuteChanged();
            }
        }
    }
}
