using Android.Views;
using AndroidX.AppCompat.App;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public interface IAndroidSplashViewStyleApplicator
    {
        /// <summary>
        /// Styles the activity's logo and spinner image views (found by their resource ids) and,
        /// when given, the root view's background.
        /// </summary>
        void ApplyStyle(AppCompatActivity activity, string styleId, int logoImageResourceId, int spinnerImageResourceId, View rootView = null);
    }
}
