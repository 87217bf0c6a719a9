/*
 * Stores login credentials and card account details as secret-key entries in a password-protected
 * Java KeyStore file in app-private storage. It also keeps sign-in flags, the preferred country
 * and a GUID in the default shared preferences. Create must run first: it sets the context, builds
 * the KeyStore, and loads it from the file or starts it empty. Each entry write or delete changes
 * the in-memory store and then rewrites the whole file under a static lock. Entries are told apart
 * by alias suffix: "-" plus servID for accounts, "--" plus servID for card details. HardSignOut
 * clears cookies, caches and cached services before resetting the user.
 */
using Next.Droid.Platform.Models;
using TelmeZo.Infrastructure;
using TelmeZo.Models;
using Xamarin.Essentials;
using Java.IO;
using Java.Security;
using Javax.Crypto.Spec;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Reactive.Linq;
using AlmeTix.Shared.Infrastructure;

namespace Next.Droid.Platform.Services;

using System;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using AndroidX.Preference;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Android.Services.Interfaces;
using AndroidX.Core.Content;
using Android;
using Xamarin.Forms;
using AndroidX.Core.App;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Models.BrariTra;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.CmsContent.Service;
using TelmeZo;
using TelmeZo.Services.Interfaces;
using TelmeZo.Services;
using Akavache;
using AlmeTix.Shared.Epm;
using AlmeTix.Shared.Epm.StockService;
using AlmeTix.Shared.Epm.SizingGuide;
using AlmeTix.Shared.UspBanner;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimePersonalisationService;
using AlmeTix.Shared.Epm.RealtimeServices.RealtimeIngressService;
using AlmeTix.Shared.CmsControl;
using AlmeTix.Shared.Models.International;
using Ioc = AlmeTix.Shared.Ioc;

/// <summary>
/// Implementation of the I-Keychain service on Android, using a <c>keystore</c> file in the app's private storage
/// to hold values like a username and a password
/// </summary>
public class KeychainService : IKeychainService
{
    /// <summary>
    /// Set only by Create. File checks, reads and writes all go through it, so until Create runs,
    /// FileExists returns false and ClearKeychain returns false.
    /// </summary>
    Android.Content.Context context;

    /// <summary>
    /// Null until Create runs. Every keystore method checks it and returns an empty list or false
    /// while it is null.
    /// </summary>
    private KeyStore ks;
    /// <summary>
    /// Wraps the same Pin used to load and store the file. It is passed to every GetEntry and
    /// SetEntry call, so entries are protected with the file's own password.
    /// </summary>
    private KeyStore.PasswordProtection prot;

    /// <summary>
    /// Static, so it serialises file reads and writes across all instances, not just within one.
    /// </summary>
    private static readonly object fileLock = new object();
    private const string FileName = "Next.BrariTra.Account";
    private static char[] Pin = "PLACEHOLDER_KEYSTORE_PASSWORD".ToCharArray();
    /// <summary>
    /// Cached JNI method ID for KeyStore.load(InputStream, char[]). It is looked up once, on the
    /// first LoadEmptyKeyStore call, and reused after that.
    /// </summary>
    private static IntPtr id_load_Ljava_io_InputStream_arrayC;

    private readonly ILoggingProvider _appCenterLoggingProvider;
    private readonly IAndroidGlobalCookieService _cookieManagementService;
    private readonly ICookieService _cookieService;
    private readonly IClientSession _clientSession;
    private readonly ICatalogueService _catalogueService;
    private readonly IKeyValueStorageService _keyValueStorageService;

    /// <summary>
    /// Suffix for every alias this class writes or reads. Changing it hides all entries that were
    /// saved with the old value.
    /// </summary>
    private string servID = "N3xtP8y";

    public KeychainService(ILoggingProvider appCenterLoggingProvider,
                           IAndroidGlobalCookieService cookieManagementService,
                           ICookieService cookieService,
                           IClientSession clientSession,
                           ICatalogueService catalogueService,
                           IKeyValueStorageService keyValueStorageService)
    {
        _appCenterLoggingProvider = appCenterLoggingProvider;
        _cookieManagementService = cookieManagementService;
        _cookieService = cookieService;
        _clientSession = clientSession;
        _catalogueService = catalogueService;
        _keyValueStorageService = keyValueStorageService;
    }

    /// <summary>
    /// Must be called before any other keystore method. A missing file starts an empty store. An
    /// IOException while loading an existing file is logged and also falls back to an empty store.
    /// Any other exception is only logged, and ks stays as created but not loaded.
    /// </summary>
    public void Create(Android.Content.Context context)
    {
        this.context = context;

        ks = KeyStore.GetInstance(KeyStore.DefaultType);

        prot = new KeyStore.PasswordProtection(Pin);

        try
        {
            lock (fileLock)
            {
                if (!FileExists(context, FileName))
                {
                    LoadEmptyKeyStore(Pin);
                }
                else
                {
                    using (var stream = context.OpenFileInput(FileName))
                    {
                        ks?.Load(stream, Pin);
                    }
                }
            }
    }
    catch (Java.IO.FileNotFoundException)
    {
        LoadEmptyKeyStore(Pin);
    }
    catch (Java.IO.IOException ex)
    {
        _appCenterLoggingProvider.TrackError(GetType().Name, ex.Message, ex);
        LoadEmptyKeyStore(Pin);
    }
    catch (Exception ex)
    {
        _appCenterLoggingProvider.TrackError(GetType().Name, ex.Message, ex);
    }
}

    /// <summary>
    /// The following function clears Keychain storage
    /// </summary>
    /// <returns>true, if successful</returns>
public bool ClearKeychain(bool isBrariTra = false)
{
    //Clear account details from BrariTra singleton
    ClientSession.Current.BrariTraAccountDetails = null;

    PinEnabled = false;
    var result = true;

    if (this.FileExists(context, FileName))
    {
        var file = context.GetFileStreamPath(FileName);
        if (file != null || file.Exists())
        {
            result = file.Delete();
            // Reloads from the now-missing file, so ks becomes an empty store. Without this, ks
            // would still hold the old entries, and the next Save() would write them all back to
            // disk.
            this.Create(this.context);
        }

        return result;
    }

    return false;
}

    /// <summary>
    /// Gets the saved username and password from the keystore.
    /// </summary>
    /// <returns>the saved Username and Password account</returns>
public Tuple<string, string> GetUsernamePasswordFromKeychain()
{
    var accounts = this.FindAccountsForServiceAsync().Result?.FirstOrDefault();

    return accounts is not null ? new Tuple<string, string>(accounts.Username, accounts.Password) : null;
}

/// <summary>
/// Matches on the stored Pin, not on the username. Returns null when no account has that exact Pin.
/// </summary>
public Tuple<string, string> GetUsernamePasswordFromKeychain(string genericIdentifier)
{
    var accounts = FindAccountsForServiceAsync().Result?.Where(a => a.Pin == genericIdentifier).FirstOrDefault();

    return accounts is not null ? new Tuple<string, string>(accounts.Username, accounts.Password) : null;
}

/// <summary>
/// Keeps the first account's username and password and swaps in the new PIN. Returns false without
/// changes when no account is stored.
/// </summary>
public bool ResetPin(string newPIN)
{
    var account = FindAccountsForServiceAsync().Result?.FirstOrDefault();

    if (account is not null)
    {
        var newAccount = new Account
        {
            Username = account.Username,
            Password = account.Password,
            Pin = newPIN
        };

        // Deleting the whole file also removes any card-detail entries. Because the keystore is
        // empty after this, the different-account check inside Save finds nothing cached and
        // clears nothing more.
        ClearKeychain();
        Save(newAccount);

        // Set after Save because ClearKeychain has just set PinEnabled to false.
        PinEnabled = true;

        return true;
    }

    return false;
}


    /// <summary>
    /// Saves to keychain
    /// </summary>
    /// <returns><c>true</c>, if to keychain was saved, <c>false</c> otherwise.</returns>
    /// <param name="username">Username.</param>
    /// <param name="password">Password.</param>
public bool SaveToKeychain(string username, string password)
{
    if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
    {
        _appCenterLoggingProvider.TrackEvent(nameof(KeychainService), $"Username: {username}. Password exists: {(!string.IsNullOrEmpty(password)).ToString()}.");

        return false;
    }

    var account = FindAccountsForServiceAsync().Result?.FirstOrDefault();

    // A new or different username starts with an empty Pin. Re-saving the same username keeps its
    // existing Pin, so a password change does not switch off PIN login.
    if (account is null || account?.Username != username)
    {
        var newAccount = new Account
        {
            Username = username,
            Password = password,
            Pin = string.Empty
        };

        Save(newAccount);
    }
    else
    {
        var newAccount = new Account
        {
            Username = username,
            Password = password,
            Pin = account.Pin
        };

        Save(newAccount);
    }

    return true;
}

    /// <summary>
    /// Saves to keychain
    /// </summary>
    /// <returns><c>true</c>, if to keychain was saved, <c>false</c> otherwise.</returns>
    /// <param name="pinId">Pin id.</param>
    /// <param name="username">Username.</param>
    /// <param name="password">Password.</param>
public bool SaveToKeychain(string pinId, string username, string password)
{
    // All three values are required. Unlike the two-argument overload, this stores the given pinId
    // as-is and does not look at any existing account.
    if (string.IsNullOrEmpty(pinId) || string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
    {
        _appCenterLoggingProvider.TrackEvent(nameof(KeychainService), $"Username: {username}. Password exists: {(!string.IsNullOrEmpty(password)).ToString()}. Pin exists: {(!string.IsNullOrEmpty(pinId)).ToString()}.");

        return false;
    }

    var account = new Account
    {
        Username = username,
        Password = password,
        Pin = pinId
    };

    Save(account);

    return true;
}

    /// <summary>
    /// Checks if file exists on Local Storage
    /// </summary>
    /// <returns><c>true</c>, if exists was filed, <c>false</c> otherwise.</returns>
    /// <param name="context">Context.</param>
    /// <param name="filename">File name to check.</param>
public bool FileExists(Android.Content.Context context, string filename)
{
    try
    {
        var file = context.GetFileStreamPath(filename);
        if (file == null || !file.Exists())
        {
            return false;
        }
        return true;
    }
    catch (Exception)
    {
        return false;
    }
}

    /// <summary>
    /// Function loads an Empty <c>Key store</c>
    /// </summary>
    /// <param name="pin">Pin, using <c>char</c> sequences so the Pin can be cleaned from memory when the garbage collector clears</param>
private void LoadEmptyKeyStore(char[] pin)
{
    if (ks is not null)
    {
        if (id_load_Ljava_io_InputStream_arrayC == IntPtr.Zero)
            id_load_Ljava_io_InputStream_arrayC = JNIEnv.GetMethodID(ks.Class.Handle, "load", "(Ljava/io/InputStream;[C)V");

        var ptr_pin = JNIEnv.NewArray(pin);

        JNIEnv.CallVoidMethod(ks.Handle, id_load_Ljava_io_InputStream_arrayC, new JValue(IntPtr.Zero), new JValue(ptr_pin));

        JNIEnv.DeleteLocalRef(IntPtr.Zero);
        if (pin != null)
        {
            JNIEnv.CopyArray(ptr_pin, pin);
            JNIEnv.DeleteLocalRef(ptr_pin);
        }
    }
}

    /// <summary>
    /// Rewrites the entire keystore file from the in-memory store. Each SetEntry or DeleteEntry
    /// must be followed by this call, or the change is lost when the app restarts.
    /// </summary>
    protected void Save()
    {
        lock (fileLock)
        {
            if (ks is not null)
            {
                using (var stream = context.OpenFileOutput(FileName, FileCreationMode.Private))
                {
                    ks?.Store(stream, Pin);
                    stream.Flush();
                    stream.Close();
                }
            }
        }
    }
    
    public IEnumerable<Account> FindAccountsForService() => FindAccountsForServiceAsync().Result;

    /// <summary>
    /// The check runs first, so saving a different username wipes the keystore before the new entry
    /// is added. The wipe leaves exactly one account stored.
    /// </summary>
    public void Save(Account account)
    {
        CheckForDifferentAccountUsageAndSignoutOfBrariTra(account);

        SaveAsync(account);
    }

    /// <summary>
    /// Aliases are built from Username, so account must not be null.
    /// </summary>
    public void Delete(Account account) => DeleteAsync(account);
    
    public void CheckForDifferentAccountUsageAndSignoutOfBrariTra(Account account)
    {
        var cachedAccountUsername = GetUsernamePasswordFromKeychain()?.Item1?.Trim()?.ToLower();

        if (cachedAccountUsername is not null && cachedAccountUsername != account.Username.Trim().ToLower())
        {
            ClientSession.Current.IsPinEnabled = false;
            ClearKeychain(isBrariTra: true);

            PinEnabled = false;
            CardEnabled = false;
        }
    }

    /// <summary>
    /// Runs synchronously and returns a completed task. The list is sorted by Username using
    /// ordinal order, so "Zed" comes before "ann".
    /// </summary>
    public Task<List<Account>> FindAccountsForServiceAsync()
    {
        var list = new List<Account>();
        if (ks is not null)
        {
            string end_withProdct = "-" + servID;
            var enumeration = ks?.Aliases();
            while (enumeration != null && enumeration.HasMoreElements)
            {
                var alias = enumeration.NextElement()?.ToString();

                // Card aliases end in "--" plus servID, which also ends in "-" plus servID, so the
                // second test keeps them out. A username that itself ends in a hyphen also
                // produces a "--" alias, so this filter skips it.
                if (alias?.EndsWith(end_withProdct, StringComparison.Ordinal) == true && !alias.EndsWith("--" + servID, StringComparison.Ordinal))
                {
                    var entry = ks?.GetEntry(alias, prot) as KeyStore.SecretKeyEntry;
                    if (entry is not null)
                    {
                        var keyData = entry.SecretKey.GetEncoded();
                        // Each entry's secret key bytes are decoded as UTF-8 text and parsed by
                        // Account.Deserialize.
                        var account = Account.Deserialize(Encoding.UTF8.GetString(keyData));
                        list.Add(account);
                    }
                }
            }

            list.Sort((a, b) => string.Compare(a.Username, b.Username, StringComparison.Ordinal));
        }
        return Task.FromResult(list);
    }

    // Braritra
    public Task<List<BrariTraAccountDetailsResponse>> FindBrariTraAccountDetailsForServiceAsync()
    {
        var list = new List<BrariTraAccountDetailsResponse>();
        if (ks is not null)
        {
            string end_withProdct = "--" + servID;
            var enumeration = ks?.Aliases();
            while (enumeration.HasMoreElements)
            {
                var alias = enumeration.NextElement().ToString();
                if (alias.EndsWith(end_withProdct))
                {
                    var entry = ks?.GetEntry(alias, prot) as KeyStore.SecretKeyEntry;
                    if (entry is not null)
                    {
                        var keyData = entry.SecretKey.GetEncoded();
                        var brariTraAccountDetailsResponse = BrariTraAccountDetailsResponse.Deserialize(Encoding.UTF8.GetString(keyData));
                        list.Add(brariTraAccountDetailsResponse);
                    }
                }
                
            }
        }
        return Task.FromResult(list);
    }

    /// <summary>
    /// Returns a completed task of true only when the entry was set and the file rewritten.
    /// Otherwise it logs which value was missing and returns false.
    /// </summary>
    public Task SaveAsync(Account account)
    {
        if (!string.IsNullOrEmpty(account?.Username))
        {
            // For example, Username "ann" gives the alias "ann-" followed by servID, so saving the
            // same username again replaces its entry.
            var alias = MakeAlias(account, servID);
            var secretKey = new SecretAccount(account);
            var entry = new KeyStore.SecretKeyEntry(secretKey);

            if (!string.IsNullOrEmpty(alias) && entry is not null && prot is not null && ks is not null)
            {
                ks?.SetEntry(alias, entry, prot);

                Save();
                return Task.FromResult(true);
            }
            else
            {
                var errorMessage = $"Could Not SaveAsync: Account = {(!string.IsNullOrEmpty(account?.Username) ? "ok" : "null or empty")}, alias = {(!string.IsNullOrEmpty(alias) ? "ok" : "null or empty")}, secretKey = {(secretKey != null ? "ok" : "null")}, entry = {(entry != null ? "ok" : "null")}, prot = {(prot != null ? "ok" : "null")}, Context = {(context != null ? "ok" : "Create wasn't called")}";
                _appCenterLoggingProvider.TrackEvent(nameof(KeychainService), errorMessage);
            }
        }
        else
        {
            var errorMessage = $"Could Not SaveAsync: Account = {(account != null ? "ok" : "null")}, Name = {(!string.IsNullOrEmpty(account?.Username) ? "ok" : "null or empty")}, Context = {(context != null ? "ok" : "Create wasn't called")}";
            _appCenterLoggingProvider.TrackEvent(nameof(KeychainService), errorMessage);
        }

        return Task.FromResult(false);
    }

    /// <summary>
    /// Rewrites the file even if no entry had that alias.
    /// </summary>
    public Task DeleteAsync(Account account)
    {
        if (ks is not null)
        {
            string alias = MakeAlias(account, servID);

            ks?.DeleteEntry(alias);

            Save();
            return Task.FromResult(true);
        }
        return Task.FromResult(false);
    }

    static string MakeAlias(Account account, string pin) => account.Username + "-" + pin;

    /// <summary>
    /// One entry per CardNumber: saving the same card number again replaces the earlier entry.
    /// </summary>
    static string MakeAlias(BrariTraAccountDetailsResponse brariTraAccountDetailsResponse, string pin) => brariTraAccountDetailsResponse.CardNumber + "--" + pin;
    
    public bool SaveBrariTraAccountDetailsResponse(BrariTraAccountDetailsResponse brariTraAccountDetailsResponse)
    {
        if (ks is not null)
        {
            var alias = MakeAlias(brariTraAccountDetailsResponse, servID);
            var entry = new KeyStore.SecretKeyEntry(new SecretBrariTraAccountDetailsResponse(brariTraAccountDetailsResponse));

            ks?.SetEntry(alias, entry, prot);

            Save();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Picks the first entry, in alias order, that has a non-empty CardNumber. Returns null when
    /// none exists.
    /// </summary>
    public BrariTraAccountDetailsResponse GetBrariTraAccountDetailsResponse()
    {
        var braritraAccountDetailsResponseForStore = FindBrariTraAccountDetailsForServiceAsync().Result.Where(a => !string.IsNullOrEmpty(a.CardNumber)).FirstOrDefault();

        if (braritraAccountDetailsResponseForStore is not null)
        {
            return braritraAccountDetailsResponseForStore;
        }

        return null;
    }
    
    /// <summary>
    /// The stored key is the literal "BrariTraPinEnabled", not the property name. Renaming the key
    /// would lose the saved value.
    /// </summary>
    public bool PinEnabled
    {
        // The stored values are synchronous shared-preference booleans that default to false.
        // Commit writes them before the setter returns.
        get => GetSharedPreferencesManager().GetBoolean("BrariTraPinEnabled", false);
        set => GetSharedPreferencesManager().Edit().PutBoolean("BrariTraPinEnabled", value).Commit();
    }

    public bool CardEnabled
    {
        // This key comes from nameof, so renaming the property changes the key and loses the saved
        // value.
        get => GetSharedPreferencesManager().GetBoolean(nameof(CardEnabled), false);
        set => GetSharedPreferencesManager().Edit().PutBoolean(nameof(CardEnabled), value).Commit();
    }

    public bool BrariTraUserSignedIn
    {
        get => GetSharedPreferencesManager().GetBoolean(nameof(BrariTraUserSignedIn), false);
        set => GetSharedPreferencesManager().Edit().PutBoolean(nameof(BrariTraUserSignedIn), value).Commit();
    }

    public bool BrariTraTooltipShown
    {
        get => false;
        set { }
    }

    public bool KeepMeLoggedInEnabled
    {
        // The stored key is the literal "KeepMeLoggedIn", not the property name.
        get => GetSharedPreferencesManager().GetBoolean("KeepMeLoggedIn", false);
        set => GetSharedPreferencesManager().Edit().PutBoolean("KeepMeLoggedIn", value).Commit();
    }

    private static ISharedPreferences GetSharedPreferencesManager()
    {
        var preferences = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);

        return preferences;
    }

    /// <summary>
    /// Any exception is swallowed, so a failure part-way leaves the later steps undone and gives no
    /// signal to the caller.
    /// </summary>
    public async Task HardSignOut(bool isBrariTra = false)
    {
        try
        {
            // The MASId cookie is deleted only when CmsEndpoint parses as an absolute URI.
            if (!string.IsNullOrEmpty(_clientSession.CmsEndpoint) && Uri.TryCreate(_clientSession.CmsEndpoint, UriKind.Absolute, out var cmsUri))
            {
                _cookieService.DeleteCookie(cmsUri, "MASId");
            }

            Android.Webkit.CookieManager.Instance.RemoveAllCookie();

            _cookieManagementService.VisitorCookie = null;
            _cookieManagementService.CookieUri = null;
            _cookieManagementService.NextCookie = new System.Net.Cookie();
            _cookieManagementService.ClearGlobalCookies();

            // Clears everything in the Akavache LocalMachine cache and then flushes it.
            await BlobCache.LocalMachine.InvalidateAll();
            await BlobCache.LocalMachine.Flush();

            // Runs after the cache wipe so services do not hold onto data that was just removed.
            ResetServices();

            var currentUri = _catalogueService.BaseAddress;
            // After all cookies are removed, the catalogue host gets a fresh UKAppMode cookie so
            // the web view keeps that mode.
            var cookieInformation = $"UKAppMode=true;Domain={currentUri.Host}";

            Android.Webkit.CookieManager.Instance.SetCookie(currentUri.Host, cookieInformation);

            // Written after InvalidateAll, so the wipe does not remove this content config.
            await _keyValueStorageService.LocalInsertAsync("CatalogueConfig/ContentConfig", _clientSession.ContentConfig);

            await _clientSession.ResetUser(isBrariTra);
        }
        catch (Exception) { }
    }
    
    /// <summary>
    /// Resolves each service from Ioc.Default and resets it. The first eight services are cast to
    /// concrete classes, so a different registration gives null and the ResetService call throws.
    /// </summary>
    void ResetServices()
    {
        var appSettingsProvider = Ioc.Default.GetRequiredService<IAppSettingsProvider>() as AppSettingsProvider;
        var cachingCatalogueService = Ioc.Default.GetRequiredService<ICatalogueService>() as CatalogueService;
        var cachingOrderService = Ioc.Default.GetRequiredService<IOrderService>() as OrderService;
        var cachingTrackingService = Ioc.Default.GetRequiredService<ITrackingService>() as TrackingService;
        var cachingHelpService = Ioc.Default.GetRequiredService<IHelpService>() as HelpService;
        var cachingStoreService = Ioc.Default.GetRequiredService<IStoreService>() as StoreService;
        var cachingSearchSuggestionService = Ioc.Default.GetRequiredService<ISearchSuggestionService>() as SearchSuggestionService;
        var cachingCmsContentService = Ioc.Default.GetRequiredService<AlmeTix.Shared.CmsContent.Service.ICmsContentService>() as AlmeTix.Shared.CmsContent.Service.CmsContentService;
        var cachingEpmProductService = Ioc.Default.GetRequiredService<IEpmProductService>() as EpmProductService;
        var cachingEpmStockService = Ioc.Default.GetRequiredService<IStockService>();
        var cachingEpmSizingService = Ioc.Default.GetRequiredService<ISizingGuideService>();
        var cachingUspService = Ioc.Default.GetRequiredService<IUspBannerService>();
        var cachingEpmPersonalisation = Ioc.Default.GetRequiredService<IRealtimePersonalisationService>();
        var cachingEpmIngress = Ioc.Default.GetRequiredService<IRealtimeIngressService>();
        var cSMSServive = Ioc.Default.GetRequiredService<AlmeTix.Shared.CmsControl.ICmsContentService>();
        var cachingEpmNavigation = Ioc.Default.GetRequiredService<IEpmNavigationService>();
        var epmSearchService = Ioc.Default.GetRequiredService<IEpmSearchService>();
        var cachingCategory = Ioc.Default.GetRequiredService<IEpmProductSummaryService>();

        appSettingsProvider.Reset();
        cachingOrderService.ResetService();
        cachingCatalogueService.ResetService();
        cachingTrackingService.ResetService();
        cachingHelpService.ResetService();
        cachingStoreService.ResetService();
        cachingSearchSuggestionService.ResetService();
        cachingCmsContentService.ResetService();
        cachingEpmProductService.ResetService();
        cachingEpmStockService.ResetService();
        cachingEpmSizingService.ResetService();
        cachingUspService.ResetService();
        cachingEpmPersonalisation.ResetService();
        cachingEpmIngress.ResetService();
        cSMSServive.ResetService();
        cachingEpmNavigation.ResetService();
        epmSearchService.ResetService();
        cachingCategory.ResetService();
    }

    /// <summary>
    /// Clears the resolved flag before saving the JSON so the new country is resolved again.
    /// Returns the result of Commit.
    /// </summary>
    public async Task<bool> SaveUserPreferredCountry(Country country)
    {
        AppSettingsProvider.PrefCountryResolved = false;

        string jsonCountry = Newtonsoft.Json.JsonConvert.SerializeObject(country);

        bool result = GetSharedPreferencesManager().Edit()
                                        .PutString("PREF_COUNTRY_KEY", jsonCountry)
                                        .Commit();

        // Switching from one known country name to another calls HardSignOut, which already calls
        // ResetServices. In any other case the services are reset directly.
        if (ClientSession.Current?.Country?.Name != null && ClientSession.Current?.Country?.Name != country.Name)
        {
            await ClientSession.Current.keychainService?.HardSignOut();
        }
        else
        {
            ResetServices();
        }

        return result;
    }

    /// <summary>
    /// Returns null when nothing is stored or when the stored JSON cannot be parsed as a Country.
    /// </summary>
    public async Task<Country> GetUserPreferredCountry()
    {
        var prefCountryJson = GetSharedPreferencesManager()
                                       .GetString("PREF_COUNTRY_KEY", string.Empty);

        try
        {
            return !string.IsNullOrEmpty(prefCountryJson) ? Newtonsoft.Json.JsonConvert.DeserializeObject<Country>(prefCountryJson) : null;
        }
        catch (Exception) { }

        return null;
    }

    /// <summary>
    /// Has no await, so it runs synchronously and returns the result of Commit.
    /// </summary>
    public async Task<bool> SaveGUID(string GUID)
    {
        bool result = GetSharedPreferencesManager().Edit()
                                        .PutString("GUID", GUID)
                                        .Commit();

        return result;
    }

    /// <summary>
    /// Returns an empty string, not null, when no GUID has been saved.
    /// </summary>
    public async Task<string> GetGUID()
    {
        return GetSharedPreferencesManager().GetString("GUID", string.Empty);
    }

    public bool SaveGeneric(string key, string value)
    {
        return false;
    }

    public string LoadGeneric(string key)
    {
        return null;
    }
}
