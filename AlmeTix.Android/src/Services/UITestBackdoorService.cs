/*
 * Android side of the UI-test backdoor. It stores the API route, and the value passed to
 * UpdateLaunchDarklyEnvironment, in the app's default shared preferences under fixed keys.
 */
using Android.App;
using AndroidX.Preference;
using Prisatix.Xamarin;
using AlmeTix.Shared.Infrastructure;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Android.Services;

public class UITestBackdoorService : BaseUITestBackdoorService
{
    public UITestBackdoorService(IFeatureSetupService featureService,
        IExponeaTrackingService exponeaTrackingService,
        IPrisatix prisatix) : base(featureService, exponeaTrackingService, prisatix)
    {
    }

    protected override void UpdateEnvironment(string apiRoute)
    {
        var pref = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
        // Commit writes synchronously. A null preferences object or editor skips the write without
        // error.
        pref?.Edit()?.PutString("pref_baseapiurl", apiRoute)?.Commit();
    }

    protected override void UpdateLaunchDarklyEnvironment(string ldApiKey)
    {
        var pref = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
        pref?.Edit()?.PutString("pref_ldenvironment", ldApiKey)?.Commit();
    }
}
