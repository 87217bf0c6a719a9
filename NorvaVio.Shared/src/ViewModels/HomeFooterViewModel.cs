namespace NorvaVio.Shared.ViewModels
{
  using System.Windows.Input;
  using CommunityToolkit.Mvvm.Input;
  using AlmeTix.Shared.Providers;
  using AlmeTix.Shared.Providers.Interfaces;
  using AlmeTix.Shared.Services.Interfaces;
  using AlmeTix.Shared.ViewModels;
  using AlmeTix.Shared.ViewModels.Interfaces;

  /// <summary>
  /// Home Footer ViewModel for displaying support information and opening phone dialer.
  /// </summary>
  public class HomeFooterViewModel : BaseViewModel, IHomeFooterViewModel
  {
    private readonly IClientSession _clientSession;
    private readonly ITranslationProvider _translationProvider;
    private readonly IAnalyticsService _analytics;
    private readonly IStringProvider _stringProvider;
    private readonly IEssentials _essentials;
    private RelayCommand _openDialerCommand;

    /// <summary>
    /// Initializes a new instance of the <see cref="HomeFooterViewModel"/> class.
    /// </summary>
    /// <param name="clientSession">Provides the client session.</param>
    /// <param name="translationProvider">Service to allow translations.</param>
    /// <param name="analytics">Service to allow analytics.</param>
    /// <param name="stringProvider">Provides the formatted string values.</param>
    /// <param name="essentials">Provides the essentials features</param>
    public HomeFooterViewModel(
      IClientSession clientSession,
      ITranslationProvider translationProvider,
      IAnalyticsService analytics,
      IStringProvider stringProvider,
      IEssentials essentials)
    {
      _clientSession = clientSession;
      _translationProvider = translationProvider;
      _analytics = analytics;
      _stringProvider = stringProvider;
      _essentials = essentials;
    }

    /// <inheritdoc/>
    public bool ShowSupportText => !(_clientSession.AppConfig?.IsInternational ?? false);

    /// <inheritdoc/>
    public string PhoneNumber => _clientSession.AppConfig.CustomerServiceTel;

    /// <summary>
    /// Shared guard for the support text, the call-charge text and the dialer command's CanExecute.
    /// </summary>
    private bool HasPhoneNumber()
    {
      return !string.IsNullOrEmpty(_clientSession.AppConfig?.CustomerServiceTel);
    }

    /// <inheritdoc/>
    public string SupportText
    {
      get
      {
        // With no phone number the label is blanked rather than showing a dangling "Customer
        // Services - ".
        if (!this.HasPhoneNumber())
        {
          return string.Empty;
        }

        return $"{_translationProvider.Translate("Customer Services")} - {PhoneNumber}";
      }
    }

    /// <inheritdoc/>
    public string CallChargeText
    {
      get
      {
        if (!this.HasPhoneNumber())
        {
          return string.Empty;
        }

        return "For call charges contact your service provider.";
      }
    }

    /// <inheritdoc/>
    public string CopyrightText => _stringProvider.CopyrightText;

    private void OpenDialer()
    {
      // Dialer failures are swallowed so a tap on the footer never crashes the page.
      try
      {
        string dialerData = PhoneNumber;
        _essentials.OpenDialer(dialerData);
      }
      catch
      {
        // Do nothing if this fails.
      }
    }

    /// <inheritdoc/>
    public ICommand OpenDialerCommand =>
      _openDialerCommand ??= new RelayCommand(this.OpenDialer, this.HasPhoneNumber);
  }
}
