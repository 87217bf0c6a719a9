/*
 * Classifies URLs loaded in the app's web view by matching them against lists of path fragments,
 * fixed markers and, when the Auth0 feature is active, two state regexes. Many checks also change
 * state or publish messages as they match. These effects include the login and SECCI flags, the
 * failed-page and bag discrepancy flags, removal of stored sale-event keys, a bag refresh, and
 * analytics, help or external-launch messages. All services are resolved from Ioc.Default when the
 * object is built. For login, the caller sets JustLoggedIn and IsPostLoginPage then completes the
 * login. AddPropertyChangedEvents lets a stored PostLoginEventMessage go out once the session
 * reports a login. Static members hold the session-transfer redirect data, which all instances
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Extensions;
using TelmeZo.Enumerations;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Messages.Analytics;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Order;
using Xamarin.Essentials;
using FeatureList = AlmeTix.Shared.Constants.FeatureConstants;

namespace TelmeZo.ViewModels;

public class WebViewViewModel : BaseViewModel
{
  #region Private fields
  private const string TwoFactorAuthenticationUrl = "/secure/account/MyAccount/TwoFactorAuthentication/Verification";
  /// <summary>
  /// Unanchored, so the pattern matches anywhere in the URL. It needs the literal "resume?state="
  /// and accepts any run of ASCII letters and digits after it, including none.
  /// </summary>
  static readonly Regex AuthPostLoginRegex = new("(?:resume\\?state=)[a-zA-Z0-9]*");
  /// <summary>
  /// Same shape as AuthPostLoginRegex but keyed on "login?state=". IsAuth0RedirectPage and
  /// IsLoginPage both rely on it.
  /// </summary>
  static readonly Regex AuthLoginRegex = new("(?:login\\?state=)[a-zA-Z0-9]*");

  readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
  readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();
  readonly IBiometricService _biometricService = Ioc.Default.GetRequiredService<IBiometricService>();
  readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();

  /// <summary>
  /// IsRegistrationPage matches these with a case-insensitive Contains. The short entry "register"
  /// therefore matches any URL containing that word anywhere.
  /// </summary>
  public string[] RegistrationPages = new[]
  {
    "secure/account/Register.aspx",
    "secure/account/Register",
    "/CustomerRegistration",
    "register",
    "/ForgottenPassword.aspx",
    "/ForgotPassword"
  };

  /// <summary>
  /// IsLoginPage matches these with a case-insensitive EndsWith against the full URL. An entry that
  /// carries its own query string only matches when the URL ends with exactly that query.
  /// </summary>
  public string[] LoginPages = new[]
  {
    "secure/account/Login",
    "/myaccount/braritra/signin",
    "secure/account/Login/RegistrationEmailMatched",
    "secure/account/myaccount/braritra/signin?app=newin",
    "secure/account/LoginMatched.aspx",
    "/secure/account/MyAccount/braritra?creditAccountType=NP",
    "/secure/account/myaccount/braritra/braritraapp",
    "/Login",
    "secure/account/login/Checkout",
    "login/checkout"
  };

  /// <summary>
  /// IsPostLoginPage compares these against the URL with its query string removed. A path such as
  /// ".../myaccount?tab=1" therefore still matches "/myaccount".
  /// </summary>
  public string[] PostLoginPages = new[]
  {
    "secure/account/myaccount",
    "secure/checkout/payment",
    "secure/checkout/delivery",
    "secure/checkout/delivery/home",
    "/secure/account/MyAccount/Welcome.aspx",
    "/myaccount",
    "/MyAccount/OrderTracking"
  };

  /// <summary>
  /// IsShouldCaptureUserPassPage checks these first with a case-insensitive EndsWith on the full
  /// URL, before its host, regex and two-factor checks.
  /// </summary>
  public string[] ShouldCaputerUserPassPage = new[]
  {
    "secure/account/myaccount/braritra/signin",
    "secure/account/myaccount",
    "secure/checkout/delivery",
    "/secure/account/MyAccount/Welcome.aspx",
    "/MyAccount/OrderTracking"
  };

  /// <summary>
  /// Matched by lowercasing both sides and using Contains, so a query string after the path does
  /// not prevent a match.
  /// </summary>
  public string[] FailedAccountPages = new[]
  {
    "secure/account/MyAccount/braritra/Error",
    "secure/account/MyAccount/braritra/AppError"
  };

  public string[] HelpPages = new[]
  {
    "help/cookies-and-privacy-policy/",
    "/privacy",
    "help/terms-and-conditions/"
  };

  public string[] WorkflowEndPages = new[]
  {
    "secure/account/MyAccount/BrariTra/ShopNext?",
    "secure/account/MyAccount/braritra/BrariTraHome"
  };

  /// <summary>
  /// ShouldLaunchExternal checks these with an ordinal, case-sensitive Contains. "StoreLocator" in
  /// different casing would not match.
  /// </summary>
  public string[] ExternalPages = new[]
  {
    "storelocator",
    "terms#vipsale"
  };

  public BiometricsStatus BiometricsStatus = BiometricsStatus.NotSet;
  #endregion

  #region public properties

  protected bool justLoggedIn;
  public bool justLoggedOut;
  protected bool logInComplete;

  private string _localUsername;
  private string _localPassword;
  private readonly IKeychainService _keychainService = Ioc.Default.GetRequiredService<IKeychainService>();
  private readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();
  private readonly ShoppingBagViewModel _shoppingBagViewModel = Ioc.Default.GetRequiredService<ShoppingBagViewModel>();
  private readonly IFacebookService _facebookService = Ioc.Default.GetRequiredService<IFacebookService>();
  private readonly IEssentials _essentials = Ioc.Default.GetRequiredService<IEssentials>();
  private readonly IKeyValueStorageService _keyValueStorageService = Ioc.Default.GetRequiredService<IKeyValueStorageService>();

  public string keychainUsername;
  public string keychainPassword;
  public string TitleText;
  public string CurrentTitleText;
  public bool ExperianResultPageShown;
  public bool IsFailed;
  public bool pinEnabled;
  public bool TabViewPresentation;
  public static string baseUrl;
  public static string scheme;
  public static RedirectData redirectData;

  #endregion

  #region Public properties

  public bool JustLoggedIn
  {
    get => justLoggedIn;
    set
    {
      justLoggedIn = value;
      Raise(nameof(JustLoggedIn));
    }
  }

  public bool LogInComplete
  {
    get => logInComplete;
    set
    {
      logInComplete = value;
      Raise(nameof(LogInComplete));
    }
  }

  public bool IsSecciActive { get; set; }
  public bool IsFraudCheckActive { get; set; }

  /// <summary>
  /// Write-once while empty: a value is stored only if the current one is null or empty. Later
  /// assignments are ignored, and this includes attempts to clear it with null.
  /// </summary>
  public string LocalUsername
  {
    get => _localUsername;
    set
    {
      if (string.IsNullOrEmpty(_localUsername))
      {
        _localUsername = value;
      }
    }
  }

  /// <summary>
  /// Same write-once rule as LocalUsername. Once a non-empty password is held, setting a new value
  /// has no effect.
  /// </summary>
  public string LocalPassword
  {
    get => _localPassword;
    set
    {
      if (string.IsNullOrEmpty(_localPassword))
      {
        _localPassword = value;
      }
    }
  }

  #endregion

  #region Methods
  /// <summary>
  /// Builds a new list on every access, so callers cannot change a shared instance.
  /// </summary>
  public override List<string> SupportedAdPositions => new List<string>() { "top", "bottom" };

  /// <summary>
  /// Checkout-complete is tested first because "checkout/complete" also contains "checkout" and
  /// would otherwise get the checkout unit. Calling this also runs DoesContainCheckoutComplete's
  /// side effects: a bag refresh or removal of the sale-event keys. It returns null for
  /// non-checkout URLs.
  /// </summary>
  public string GetAdUnitId(string url)
  {
    if (DoesContainCheckoutComplete(url))
    {
      return _clientSession.AppConfig.GetGoogleAdUnitID("OrderComplete");
    }

    if (DoesContainCheckout(url))
    {
      return _clientSession.AppConfig.GetGoogleAdUnitID("Checkout");
    }

    return null;
  }

  public bool IsAuth0RedirectPage(string url) =>
    _featureService.IsFeatureActive(nameof(FeatureList.Auth0)) &&
    url != null && AuthLoginRegex.IsMatch(url);

  public ITinyMessage PostLoginEventMessage { get; set; }

  /// <summary>
  /// The Auth0 regex is tried first when that feature is active. Otherwise a null URL falls through
  /// the loop and returns false.
  /// </summary>
  public bool IsLoginPage(string url)
  {
    if (_featureService.IsFeatureActive(nameof(FeatureList.Auth0)) && url != null && AuthLoginRegex.IsMatch(url))
    {
      return true;
    }

    foreach (var loginPage in LoginPages)
    {
      if (url != null && url.EndsWith(loginPage, StringComparison.InvariantCultureIgnoreCase))
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Holds the last tracked screen name so repeats are not published again. Only the iOS branch
  /// updates it, so on other platforms every non-empty title is published.
  /// </summary>
  string _previousScreenName = string.Empty;

  /// <summary>
  /// The screen name is "Web_" plus the title, and "Web_unknown" is never sent. A real URL other
  /// than about:blank is stripped of its postcode parameter and cut to 90 characters. It is then
  /// sent as page_url; otherwise the message goes out without values.
  /// </summary>
  public void TrackScreenName(string title, string url)
  {
    if (!string.IsNullOrEmpty(title))
    {
      var screenName = "Web_" + title;
      if (screenName != "Web_unknown" && _previousScreenName != screenName)
      {
        if (_essentials.GetPlatform() == DevicePlatform.iOS)
        {
          _previousScreenName = screenName;
        }

        if (!string.IsNullOrEmpty(url) && url.ToLower() != "about:blank")
        {
          url = RemovePostcodeParameter(url);
          Dictionary<string, string> values = new Dictionary<string, string>();
          var splittedURL = url.Length >= 90 ? url.Substring(0, 90) : url;
          values.Add("page_url", splittedURL);
          _messageHub.PublishMessage(new AnalyticsMessage(screenName, values));
        }
        else
        {
          _messageHub.PublishMessage(new AnalyticsMessage(screenName));
        }
      }
    }
  }

  /// <summary>
  /// Removes the "postcode=" parameter and the '&amp;' after it. Example:
  /// "/p?postcode=X1&amp;page=2" gives 3 as the start and 14 for the '&amp;', and Remove(3, 12)
  /// returns "/p?page=2". When the parameter is last, the character before it is dropped instead.
  /// "/p?a=1&amp;postcode=X1" becomes "/p?a=1".
  /// </summary>
  public static string RemovePostcodeParameter(string url)
  {
    var postcodeParameterBegining = url.IndexOf("postcode=");
    if (postcodeParameterBegining == -1)
    {
      return url;
    }

    var postcodeParameterEnd = url.IndexOf('&', postcodeParameterBegining);

    if (postcodeParameterEnd == -1)
    {
      return url.Substring(0, postcodeParameterBegining - 1);
    }

    return url.Remove(postcodeParameterBegining, (postcodeParameterEnd - postcodeParameterBegining) + 1);
  }

  /// <summary>
  /// Each removal is started without being awaited, so the keys may still be present when this
  /// method returns.
  /// </summary>
  public void RemoveLingeriePassDetailsFromLocalStorage()
  {
    _keyValueStorageService.LocalRemoveAsync("lingerie_passport_band_size").FireAndForget();
    _keyValueStorageService.LocalRemoveAsync("lingerie_passport_cup_size").FireAndForget();
    _keyValueStorageService.LocalRemoveAsync("lingerie_passport_lifestyle").FireAndForget();
  }

  #region Login Events 

  /// <summary>
  /// Only a change to IsLoggedIn that leaves the session logged in publishes the pending message.
  /// The `as` cast makes the payload null for any message that is not a DeepLinkMessage. The
  /// message property is not cleared here.
  /// </summary>
  void ApplicationCookiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
  {
    if (e.PropertyName == nameof(ClientSession.IsLoggedIn) && PostLoginEventMessage != null && ClientSession.Current.IsLoggedIn)
    {
      MessageHub.Current.Publish(PostLoginEventMessage as DeepLinkMessage);
    }
  }

  /// <summary>
  /// Each call adds another subscription, so repeated calls without RemovePropertyChangedEvents
  /// publish the post-login message more than once per change.
  /// </summary>
  public void AddPropertyChangedEvents()
  {
    ClientSession.Current.PropertyChanged += ApplicationCookiesChanged;
  }

  public void RemovePropertyChangedEvents()
  {
    ClientSession.Current.PropertyChanged -= ApplicationCookiesChanged;
  }

  #endregion

  /// <summary>
  /// Staff is evaluated first. A staff URL also contains the regular marker
  /// "/shoppingbag/bagreconciled", so the regular flag must exclude it or both flags would be set.
  /// </summary>
  public void HandleDescrepancy(string url)
  {
    _shoppingBagViewModel.IsStaffDescrepancy = IsStaffDescrepancy(url);
    _shoppingBagViewModel.IsRegularDescrepancy = IsRegularDescrepancy(url) && !_shoppingBagViewModel.IsStaffDescrepancy;
  }

  public bool IsStaffDescrepancy(string url)
  {
    return url?.Contains("/shoppingbag/bagreconciledstaff", StringComparison.InvariantCultureIgnoreCase) ?? false;
  }

  public bool IsRegularDescrepancy(string url)
  {
    return url?.Contains("/shoppingbag/bagreconciled", StringComparison.InvariantCultureIgnoreCase) ?? false;
  }

  public bool IsEndOfWorkflowPage(string url)
  {
    foreach (var loginPage in WorkflowEndPages)
    {
      // EndsWith means a query string or fragment after these paths stops the match; an entry that
      // itself ends with '?' matches anywhere in the url, so its query parameters may follow.
      if (url != null && (loginPage.EndsWith('?')
        ? url.Contains(loginPage, StringComparison.InvariantCultureIgnoreCase)
        : url.EndsWith(loginPage, StringComparison.InvariantCultureIgnoreCase)))
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Both markers are compared after lowercasing the whole URL, so any casing of either one
  /// matches.
  /// </summary>
  public bool DoesUrlContainAdobeLink(string url)
  {
    if (url != null)
    {
      if (url.ToLower().Contains("adobe"))
      {
        return true;
      }

      if (url.ToLower().Contains("itms-apps"))
      {
        return true;
      }
    }

    return false;
  }

  public bool DoesContainHash(string url)
  {
    return url != null && url.Contains('#');
  }
  
  public bool DoesContainLogout(string url)
  {
    return url != null && url.Contains("logout", StringComparison.OrdinalIgnoreCase);
  }

  public bool IsRegistrationPage(string url)
  {
    foreach (var regPage in RegistrationPages)
    {
      if (url != null && url.Contains(regPage, StringComparison.OrdinalIgnoreCase))
      {
        return true;
      }
    }

    return false;
  }

  public bool IsGuestCheckoutPage(string url)
  {
    return url != null && url.Contains("/Guest?chosenProvider=Next", StringComparison.OrdinalIgnoreCase);
  }

  /// <summary>
  /// Besides testing, a match sets ScreenName to "Account_" and marks the session's logged-in state
  /// as true. Callers therefore change shared state just by asking.
  /// </summary>
  public bool DoesContainMyAccount(string url)
  {
    if (url != null && url.Contains("myaccount", StringComparison.OrdinalIgnoreCase))
    {
      ScreenName = "Account_";
      //Check user logged in for Branch
      ClientSession.BranchLoggedInState = true;
      return true;
    }
    else
    {
      return false;
    }
  }

  public bool DoesContainSecureAccount(string url)
  {
    return url != null && url.Contains("secure/account", StringComparison.OrdinalIgnoreCase);
  }

  /// <summary>
  /// A match also has effects. "checkout/complete" starts a bag refresh that is not awaited. With
  /// the SaleEventService feature active, "/ordercomplete" deletes both stored sale-event keys. The
  /// first marker wins when both appear.
  /// </summary>
  public bool DoesContainCheckoutComplete(string url)
  {
    if (url != null)
    {
      if (url.Contains("checkout/complete", StringComparison.OrdinalIgnoreCase))
      {
        _shoppingBagViewModel.RefreshSessionBag(false).FireAndForget();
        return true;
      }

      if (_featureService.IsFeatureActive(nameof(FeatureList.SaleEventService))
        && url.Contains("/ordercomplete", StringComparison.OrdinalIgnoreCase))
      {
        _keyValueStorageService.LocalRemoveAsync("SaleEventSession").FireAndForget();
        _keyValueStorageService.LocalRemoveAsync("SaleEventSessionExpiryKey").FireAndForget();
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Excludes "/rebuild" URLs so that this check and BagRebuildRequired never both return true.
  /// </summary>
  public bool DoesContainShoppingBag(string url)
  {
    return url != null && (url.Contains("shoppingbag", StringComparison.OrdinalIgnoreCase) && !url.Contains("/rebuild", StringComparison.OrdinalIgnoreCase));
  }

  public bool BagRebuildRequired(string url)
  {
    return url != null && url.Contains("/rebuild", StringComparison.OrdinalIgnoreCase);
  }

  public bool DoesContainOrderTracking(string url)
  {
    return url != null && url.Contains("ordertracking", StringComparison.OrdinalIgnoreCase);
  }

  public bool DoesContainStatements(string url)
  {
    return url != null && url.Contains("statements/viewstatement", StringComparison.OrdinalIgnoreCase);
  }

  public bool DoesContainSecure(string url)
  {
    return url != null && url.Contains("secure", StringComparison.OrdinalIgnoreCase);
  }

  /// <summary>
  /// Slashes are stripped from both strings before comparing, so "a/b/" and "a/b" count as the same
  /// page. The parameter hides the static baseUrl field.
  /// </summary>
  public bool DoesContainHashGA(string url, string baseUrl)
  {
    return url.Contains("#_ga=") && url.Replace("/", "") != baseUrl.Replace("/", "");
  }

  public bool DoesContainQuestionMarkGA(string url, string baseUrl)
  {
    return url.Contains("?_ga=") && url.Replace("/", "") != baseUrl.Replace("/", "");
  }

  public bool DoesContainHomepage(string url)
  {
    return url != null && url.Contains("homepage", StringComparison.OrdinalIgnoreCase);
  }

  public bool DoesContainCheckoutDelivery(string url)
  {
    return url != null && url.Contains("checkout/delivery", StringComparison.OrdinalIgnoreCase);
  }

  /// <summary>
  /// Uri.Authority gives the host, plus the port only when it is not the default. It is matched
  /// anywhere in the URL, not just in its host part.
  /// </summary>
  public bool DoesContainNextBaseUrl(string url)
  {
    if (url != null)
    {
      var baseUrl = new Uri(_clientSession.AppConfig.WebRootUrl).Authority;
      return url.Contains(baseUrl, StringComparison.OrdinalIgnoreCase);
    }
    return false;
  }

  public bool IsBrariTraPopupUrl(string url)
  {
    return url != null && url.Contains("CreditAsTender", StringComparison.OrdinalIgnoreCase);
  }

  public bool DoesContainContinueShopping(string url)
  {
    return url != null && url.Contains("continueshopping", StringComparison.OrdinalIgnoreCase);
  }

  public bool DoesContainNextUnlimitedChanged(string url)
  {
    return url != null && url.Contains("nextUnlimitedChanged=true", StringComparison.OrdinalIgnoreCase);
  }

  public bool DoesContainNextUnlimited(string url)
  {
    return url != null && url.Contains("nextunlimited#", StringComparison.OrdinalIgnoreCase);
  }

  public bool IsTelephoneNumberLink(string url)
  {
    return url != null && url.Contains("tel:", StringComparison.OrdinalIgnoreCase);
  }

  public bool IsEmailLink(string url)
  {
    return url != null && url.Contains("mailto:", StringComparison.OrdinalIgnoreCase);
  }

  public bool IsExternalLink(string url)
  {
    return url != null && url.Contains("#browser", StringComparison.OrdinalIgnoreCase);
  }

  public bool IsStoreLocatorLink(string url)
  {
    return url != null && url.Contains("/storelocator", StringComparison.OrdinalIgnoreCase);
  }

  public bool IsHelpLink(string url)
  {
    return url != null && url.EndsWith("/help", StringComparison.OrdinalIgnoreCase);
  }

  /// <summary>
  /// The URL is split on '?' and its first non-empty piece is compared. On the first match after
  /// JustLoggedIn, LogInComplete is set once, and keep-me-logged-in may also be turned on. That
  /// requires the KeepMeLoggedIn feature, the option not already on, and a biometric status of
  /// Unsecured or Secured. The method returns true on any match, whether or not login completes.
  /// </summary>
  public bool IsPostLoginPage(string url)
  {

    if (_featureService.IsFeatureActive(nameof(FeatureList.Auth0)) && url != null && AuthPostLoginRegex.IsMatch(url))
    {
      return true;
    }


    foreach (var postLoginPAge in PostLoginPages)
    {
      if (!string.IsNullOrWhiteSpace(url) && url.Split('?', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault().EndsWith(postLoginPAge, StringComparison.InvariantCultureIgnoreCase))
      {
        if (!LogInComplete && JustLoggedIn)
        {
          LogInComplete = true;

          if (_featureService.IsFeatureActive(nameof(FeatureList.KeepMeLoggedIn)) && !_keychainService.KeepMeLoggedInEnabled)
          {
            var bioMetricStatus = _biometricService.GetBiometricStatus();

            if (bioMetricStatus == BiometricStatus.Unsecured || bioMetricStatus == BiometricStatus.Secured)
            {
              _keychainService.KeepMeLoggedInEnabled = true;
            }
          }
        }

        return true;
      }
    }
    return false;
  }

  public bool IsTwoFactorAuthenticationVerificationUrl(string url)
  {
    return url.Contains(TwoFactorAuthenticationUrl, StringComparison.InvariantCultureIgnoreCase);
  }

  public bool IsMyAccountLandingPage(string url)
  {
    return url != null && url.EndsWith("myaccount", StringComparison.OrdinalIgnoreCase);
  }

  public bool IsFailedAccountPage(string url)
  {
    foreach (var loginPage in FailedAccountPages)
    {
      if (url != null && url.ToLower().Contains(loginPage.ToLower()))
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Stores the result in IsFailed on every call, so a non-matching URL clears an earlier failure.
  /// </summary>
  public bool IsFailedPage(string url)
  {
    IsFailed = url != null && (url.EndsWith("Error", StringComparison.InvariantCultureIgnoreCase) ||
     url.EndsWith("ExperianCheckOffline", StringComparison.InvariantCultureIgnoreCase));
    return IsFailed;
  }

  public bool IsPostLogOutPage(string url)
  {
    return url != null && url.EndsWith("logout", StringComparison.InvariantCultureIgnoreCase);
  }

  /// <summary>
  /// Sets IsSecciActive on every call, so the flag always reflects the most recent URL checked.
  /// </summary>
  public bool IsSecciPage(string url)
  {
    if (url != null && url.EndsWith("creditAccountType=NP", StringComparison.InvariantCultureIgnoreCase))
    {
      IsSecciActive = true;
      return true;
    }

    IsSecciActive = false;
    return false;
  }

  /// <summary>
  /// Matching is case-sensitive. Any help page other than terms-and-conditions, including plain
  /// "/privacy", publishes the cookies-and-privacy message. The publish is not awaited.
  /// </summary>
  public bool IsHelpPage(string url)
  {
    var foundPage = HelpPages.Where(hp => url.Contains(hp)).FirstOrDefault();

    if (foundPage != null)
    {
      if (url.Contains("terms-and-conditions"))
      {
        MessageHub.Current.PublishAsync(new HelpMessage("terms-and-conditions") { OriginatedFromWebView = true });
      }
      else
      {
        MessageHub.Current.PublishAsync(new HelpMessage("cookies-and-privacy-policy") { OriginatedFromWebView = true });
      }
      return true;
    }

    return false;
  }

  public bool CheckIsShoppingPageOrCreditLink(string url)
  {
    return false;
  }

  /// <summary>
  /// Publishes a launch request for the whole URL and returns true, so the caller can stop loading
  /// it in the web view.
  /// </summary>
  public bool ShouldLaunchExternal(string url)
  {
    if (url != null)
    {
      var externaLinkFound = ExternalPages?.FirstOrDefault(url.Contains); //is external link found in url?
      if (externaLinkFound != null)
      {
        MessageHub.Current.PublishAsync(new LaunchExternalUrlMessage(this, url));
        return true;
      }
    }

    return false;
  }

  public bool IsPaymentPage(string url)
  {
    if (string.IsNullOrEmpty(url))
      return false;
    return url.ToLower().Contains("/myaccount/payment/");
  }

  /// <summary>
  /// The "Next3step" marker is matched case-sensitively, and a match is sent out for external
  /// launch.
  /// </summary>
  public bool IsThreeStep(string url)
  {
    if (!string.IsNullOrEmpty(url) && url.Contains("Next3step"))
    {
      MessageHub.Current.PublishAsync(new LaunchExternalUrlMessage(this, url));
      return true;
    }
    return false;
  }

  /// <summary>
  /// Stores the result in the static redirectData. Every instance then sees the same transfer data,
  /// and it is null when the request fails.
  /// </summary>
  public static async Task CreateTransferData()
  {
    redirectData = await TransferSessionRequest();
  }

  /// <summary>
  /// The transfer runs on the thread pool and is waited on synchronously. If it faults, Wait
  /// throws, the exception message is logged, and null is returned.
  /// </summary>
  public static async Task<RedirectData> TransferSessionRequest()
  {
    RedirectData res = null;
    var orderService = Ioc.Default.GetRequiredService<IOrderService>();
    try
    {
      var getSessionData = Task.Run(() => orderService.TransferSessionToAccount());
      getSessionData.Wait();
      if (getSessionData != null && getSessionData.IsCompleted && !getSessionData.IsFaulted)
      {
        res = getSessionData.Result;
      }
    }
    catch(Exception ex)
    {
      await Ioc.Default.GetRequiredService<ILoggingProvider>().TrackEventAsync(nameof(WebViewViewModel), ex.Message, null, nameof(TransferSessionRequest));
    }

    return res;
  }

  /// <summary>
  /// Tries four checks in order: the suffix list, an account host whose URL ends with "myaccount",
  /// the Auth0 post-login regex when that feature is on, and the two-factor verification path.
  /// </summary>
  public bool IsShouldCaptureUserPassPage(string url)
  {
    foreach (var loginPage in ShouldCaputerUserPassPage)
    {
      if (url != null && url.EndsWith(loginPage, StringComparison.InvariantCultureIgnoreCase))
      {
        return true;
      }
    }

    if (url.Contains("//account.retailer.example") && url.EndsWith("myaccount", StringComparison.OrdinalIgnoreCase))
    {
      return true;
    }

    if (_featureService.IsFeatureActive(nameof(FeatureList.Auth0)) && AuthPostLoginRegex.IsMatch(url))
    {
      return true;
    }

    if (IsTwoFactorAuthenticationVerificationUrl(url))
    {
      return true;
    }

    return false;
  }

  public void SendOrderCompleteEventToFb(string messageBody)
  {
    _facebookService.SendOrderCompleteEventToFbIfInitialized(messageBody);
  }
  /// <summary>
  /// The patterns come from the app value provider and are matched case-sensitively. The first
  /// pattern found forces external navigation.
  /// </summary>
  public bool IsForcedExternalLink(string url)
  {
    foreach (var pattern in _valueProvider.UrlsToForceExternalNavigationFromWebView)
    {
      if (url.Contains(pattern))
        return true;
    }
    return false;
  }

  static bool DoesContainCheckout(string url)
  {
    return url?.Contains("checkout", StringComparison.OrdinalIgnoreCase) ?? false;

  }

  /// <summary>
  /// These three sale-event checks use EndsWith, so a trailing query string or slash prevents a
  /// match.
  /// </summary>
  public bool IsSaleEventSlotManagementPage(string url)
  {
    if (url != null)
    {
      return url.EndsWith("register/slot", StringComparison.InvariantCultureIgnoreCase);
    }
    return false;
  }

  public bool IsSaleEventOrderComplete(string url)
  {
    if (url != null)
    {
      return url.EndsWith("secure/ordercomplete", StringComparison.OrdinalIgnoreCase);
    }
    return false;
  }

  public bool IsSaleEventSilentLoginUrl(string url)
  {
    if (url != null)
    {
      return url.EndsWith("secure/login/silent", StringComparison.OrdinalIgnoreCase);
    }
    return false;
  }

  #endregion
}
