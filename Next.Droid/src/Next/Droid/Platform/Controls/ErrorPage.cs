/*
 * Error view built in code: it inflates the ErrorPage layout into itself and applies medium and
 * regular typefaces from the registered typeface provider. It also listens for clicks on the back
 * text, and a click sends a back press to the hosting activity.
 */
using Android.Annotation;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using AlmeTix.Shared.Models.Styles;

namespace Next.Droid.Platform.Controls
{
    public class ErrorPage : FrameLayout, View.IOnClickListener
    {
        private TextView _backTextView;
        private TextView _errorTitleView;
        private TextView _errorInfoView;

        private readonly ITypefaceProvider _typefaceProvider =
            Ioc.Default.GetRequiredService<ITypefaceProvider>();

        public ErrorPage(Context context, string orgScreen, string errorReport, string productNumber = null) : base(
            context)
        {
            // Gives the page a unique runtime id, since it is created in code rather than from
            // XML.
            Id = GenerateViewId();
            // Passing this as the root attaches the layout as a child and returns the page, so the
            // lookups below search inside it.
            var v = Inflate(Context, Resource.Layout.ErrorPage, this);
            _backTextView = v.FindViewById<TextView>(Resource.Id.errorBackText);
            _errorTitleView = v.FindViewById<TextView>(Resource.Id.errorOccuredText);
            _errorInfoView = v.FindViewById<TextView>(Resource.Id.errorBackText);
            _backTextView.SetOnClickListener(this);

            // The typeface provider must already be registered when the page is constructed, since
            // the field above resolves it.
            _backTextView.SetTypeface(_typefaceProvider.MediumTypeface(), Android.Graphics.TypefaceStyle.Normal);
            _errorTitleView.SetTypeface(_typefaceProvider.MediumTypeface(), Android.Graphics.TypefaceStyle.Normal);
            _errorInfoView.SetTypeface(_typefaceProvider.RegularTypeface(), Android.Graphics.TypefaceStyle.Normal);
        }

        /// <summary>
        /// The clicked view's context must be an Activity; otherwise the as-cast gives null and the
        /// call throws.
        /// </summary>
        public void OnClick(View v)
        {
            (v.Context as Activity).OnBackPressed();
        }
    }
}
