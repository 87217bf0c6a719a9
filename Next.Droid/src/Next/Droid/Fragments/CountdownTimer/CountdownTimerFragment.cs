/*
 * Shows a countdown banner inside the FrameLayout that hosts this fragment, toggling that host
 * container's visibility and reporting each change through a callback supplied by the creator.
 * OnCreateView picks the starting visibility from ViewModel.ShouldShow and builds the terms label.
 * From then on the view model drives the banner. In OnResume the fragment gives it three callbacks
 * (dismiss, update, present) and resumes it; OnPause and OnStop pause it. Each callback moves its
 * work onto the UI thread through ViewModel.RunOnUIThread.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Helpers;
using TelmeZo.ViewModels.CountdownTimer;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Forms;
using Color = Android.Graphics.Color;
using View = Android.Views.View;

namespace Next.Droid.Fragments.CountdownTimer
{
    public class CountdownTimerFragment : BaseViewModelFragment<CountdownTimerViewModel>
    {
        private TextView countdownLeadingText;
        private TextView timerText;
        private TextView termsText;
        private FrameLayout parentContainer;


        /// <summary>
        /// Each of these services is resolved from Ioc.Default when the fragment is constructed, so
        /// the container must be configured before any instance is created. GetRequiredService
        /// throws if a service is not registered.
        /// </summary>
        private readonly IStringProvider _stringProvider =
            Ioc.Default.GetRequiredService<IStringProvider>();

        private readonly IAppValueProvider _valueProvider =
            Ioc.Default.GetRequiredService<IAppValueProvider>();

        private readonly ITypefaceLoadingProvider _typefaceLoadingProvider =
            Ioc.Default.GetRequiredService<ITypefaceLoadingProvider>();

        private readonly IFontProvider _fontProvider =
            Ioc.Default.GetRequiredService<IFontProvider>();
        
        private readonly ITypefaceProvider _typefaceProvider = 
            Ioc.Default.GetRequiredService<ITypefaceProvider>();

        /// <summary>
        /// Receives the host container's new visibility each time this fragment changes it. It may
        /// be null, which is why every call uses ?.Invoke.
        /// </summary>
        private Action<ViewStates> UpdateParentOnVisibliltyChange;

        public CountdownTimerFragment(Action<ViewStates> updateParentOnVisibilityChange, string endTime)
        {
            UpdateParentOnVisibliltyChange = updateParentOnVisibilityChange;
            // The view model is touched here, in the constructor, before any lifecycle method has
            // run.
            ViewModel.SetEndTime(null);
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected override int LayoutResource => Resource.Layout.countdown_timer_fragment;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The host is expected to be a FrameLayout. Any other container leaves parentContainer
            // null, and the Visibility assignments below then throw.
            parentContainer = container as FrameLayout;
            
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            countdownLeadingText = view.FindViewById<TextView>(Resource.Id.countdownLeadingText);
            timerText = view.FindViewById<TextView>(Resource.Id.timerText);
            termsText = view.FindViewById<TextView>(Resource.Id.termsTextView);
            countdownLeadingText.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            timerText.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);
            termsText.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            
            SetupTandCsLabel();
                        
            // The starting state is decided only here; later changes arrive through ShowView and
            // DismissView. The timer text is filled only when the banner will be visible.
            if (ViewModel.ShouldShow)
            {
                UpdateTimerText();
                parentContainer.Visibility = ViewStates.Visible;
            }
            else
            {
                parentContainer.Visibility = ViewStates.Gone;
            }
            // The parent is told about the starting state too, including Gone, so it can lay
            // itself out before any view model callback fires.
            UpdateParentOnVisibliltyChange?.Invoke(parentContainer.Visibility);
            
            HidePrimaryNavigation = true;
            
            return view;
        }



        /// <summary>
        /// The callbacks are assigned before Resume so that any update Resume triggers reaches this
        /// instance. They are reassigned on every resume.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            ViewModel.DismissView = DismissView;
            ViewModel.UpdateView = UpdateTimerText;
            ViewModel.PresentView = ShowView;
            ViewModel?.Resume();
        }

        public override void OnStop()
        {
            base.OnStop();
            // OnPause runs before OnStop, so Pause is normally called twice whenever the fragment
            // stops.
            ViewModel?.Pause();
        }

        public override void OnPause()
        {
            base.OnPause();
            ViewModel?.Pause();
        }

        protected override void Dispose(bool disposing)
        {
            parentContainer?.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Visibility changes go through RunOnUIThread, so the view model can invoke this callback
        /// from any thread.
        /// </summary>
        private void DismissView()
        {
            ViewModel.RunOnUIThread(() =>
            {
                parentContainer.Visibility = ViewStates.Gone;
                UpdateParentOnVisibliltyChange?.Invoke(parentContainer.Visibility);
            });
        }

        private void ShowView()
        {
            ViewModel.RunOnUIThread(() =>
            {
                parentContainer.Visibility = ViewStates.Visible;
                UpdateParentOnVisibliltyChange?.Invoke(parentContainer.Visibility);
            });
        }

        /// <summary>
        /// Both texts are rewritten on every update. The remaining time is read from the view model
        /// at the moment the UI thread runs the action.
        /// </summary>
        private void UpdateTimerText()
        {
            ViewModel.RunOnUIThread(() =>
            {
                countdownLeadingText.SetText("Get it tomorrow if you order within ", TextView.BufferType.Normal);
                timerText.SetText(ViewModel.TimeRemainingString, TextView.BufferType.Normal);
            });
        }

        /// <summary>
        /// Joins the two terms strings with a space and styles the second part. For example, texts
        /// "See" and "T&amp;Cs" give a title of length 4 and a total length of 8. The underline and
        /// bold spans then run from 4 to 7, end exclusive, covering indices 4 to 6.
        /// </summary>
        private void SetupTandCsLabel()
        {
            var linkStyle = new UnderlineSpan();
            var boldStyle = new StyleSpan(TypefaceStyle.Bold);

            var termsAndConditionsTitleText =
                _stringProvider.CountDownTimersTermsAndConditionsText1 + " ";
            var clickableText = _stringProvider.CountDownTimersTermsAndConditionsText2;
            var termsSpan = new SpannableString(termsAndConditionsTitleText + clickableText);
            termsSpan.SetSpan(linkStyle, termsAndConditionsTitleText.Length, termsAndConditionsTitleText.Length + clickableText.Length - 1, SpanTypes.InclusiveExclusive);
            termsSpan.SetSpan(boldStyle, termsAndConditionsTitleText.Length, termsAndConditionsTitleText.Length + clickableText.Length - 1, SpanTypes.InclusiveExclusive);
            
            // When enabled, the leading words get the light font and the styled part gets the
            // regular font. Both use the same index ranges as the underline and bold spans.
            if (_valueProvider.ShouldUseLightFontForCTTermsStart)
            {
                var lightFontDescriptor = _fontProvider.GetFont(ValvaVexFontWeight.Light);
                var regularFontDescriptor = _fontProvider.GetFont(ValvaVexFontWeight.Regular);
                
                var lightFont = new TypefaceSpan(_typefaceLoadingProvider.GetFont(lightFontDescriptor.FontPath));
                var regularFont = new TypefaceSpan(_typefaceLoadingProvider.GetFont(regularFontDescriptor.FontPath));
                termsSpan.SetSpan(lightFont, 0, termsAndConditionsTitleText.Length,
                    SpanTypes.InclusiveExclusive);
                termsSpan.SetSpan(regularFont,
                    termsAndConditionsTitleText.Length,
                    termsAndConditionsTitleText.Length + clickableText.Length - 1, SpanTypes.InclusiveExclusive);
            }

            termsText.SetText(termsSpan, TextView.BufferType.Normal);
            // The handler is attached once per OnCreateView. Tapping anywhere on the label, not
            // just the styled part, reports the click.
            termsText.Click += (o, e) =>
            {
                ViewModel.TermsAndConditionsLinkClicked("terms-and-conditions");
            };
        }
    }

    
}
