/*
 * Hosts the settings screen by putting a SettingsFragment into the activity's root content view.
 */
using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;

namespace Next.Droid;

[Activity(Label = "Settings")]
public class SettingsActivity : AppCompatActivity
{
    /// <summary>
    /// Code for starting this activity for a result; the fragment returns Result.Ok on Done.
    /// </summary>
    public const int RequestCode = 113;

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SupportFragmentManager.BeginTransaction()
            .Replace(Android.Resource.Id.Content, new SettingsFragment())
            .Commit();
    }
}
