/*
 * Shows the country from the current client session, as a name label and a flag image, with a
 * sentence saying that changing it needs the app to be deleted and reinstalled. OnCreateView lets
 * the base class inflate the layout, binds the three views, fills the texts with the light and
 * regular typefaces and has Glide load the flag. OnResume and OnPause turn toolbar scrolling on
 * and off on a StartPhoneActivity host.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using TelmeZo.Models;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using Xamarin.Essentials;

namespace Next.Droid.Fragments.International
{
    /// <summary>
    /// Fragment that informs the user they will need to delete and reinstall the app to change their country
    /// </summary>
    public class SelectCountryInfoFragment : BaseFragment
    {
        private TextView instructionTextView;
        private TextView countryTextView;
        private ImageView countryFlagImageView;
        protected override int LayoutResource => Resource.Layout.international_select_country_info_layout;
        /// <summary>
        /// Resolved once, when the fragment is constructed; GetRequiredService throws if no
        /// ITypefaceProvider is registered.
        /// </summary>
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();

        public SelectCountryInfoFragment() : base()
        {
            HidePrimaryNavigation = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var result = base.OnCreateView(inflater, container, savedInstanceState);
            // This must run after base.OnCreateView has inflated the layout, because the three
            // view fields stay null until FindViewsById sets them.
            FindViewsById(result);

            // The session and its country are both null-checked here so the sentence still renders
            // with an empty country name.
            instructionTextView.Text = $"You’re currently shopping in {ClientSession.Current?.Country?.Name ?? string.Empty}, to change your country or region you will need to delete and reinstall the app.";
            instructionTextView.SetTypeface(_typefaceProvider.LightTypeface(), TypefaceStyle.Normal);
            // Uses the same empty-string fallback as the sentence above, so the label and the
            // sentence always show the same country name.
            countryTextView.Text = ClientSession.Current?.Country?.Name ?? string.Empty;
            countryTextView.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            // Glide is bound to the current activity; Load receives a null URL when the session,
            // its country or its flag URL is missing.
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(ClientSession.Current?.Country?.FlagImgUrl).Into(countryFlagImageView);

            return result;
        }

        public override void OnResume()
        {         
            (Activity as StartPhoneActivity)?.ToggleToolbarScrolling(true);
            base.OnResume();
        }

        public override void OnPause()
        {
            (Activity as StartPhoneActivity)?.ToggleToolbarScrolling(false);
            base.OnPause();
        }

        private void FindViewsById(View view)
        {
            // FindViewById returns null for an id that is not in the inflated layout, and
            // OnCreateView writes to these views without checking.
            instructionTextView = view.FindViewById<TextView>(Resource.Id.international_select_country_info_title);
            countryTextView = view.FindViewById<TextView>(Resource.Id.international_select_country_info_country_name_label);
            countryFlagImageView = view.FindViewById<ImageView>(Resource.Id.international_select_country_info_flag_img);
        }
    }
}
