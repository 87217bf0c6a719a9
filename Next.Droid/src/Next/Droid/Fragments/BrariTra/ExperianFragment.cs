/*
 * Fills the result screen in OnCreateView from the view model's ExperianRes auth result and the
 * session's NewUserJourney flag, then routes continue and skip taps through HandleOnClick.
 * FindViewsById must run before SetUpUI, because SetUpUI writes text, icons and visibility into
 * those views. An authenticated user with NewUserJourney false never sees the content, because
 * SetUpUI runs the continue action at once. The continue action starts the sign-in flow on a
 * new-user journey, otherwise it confirms through the view model or pops the braritra screens.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Next.Droid.Helpers;
using TelmeZo.Enumerations.Braritra;
using TelmeZo.Messages.Braritra;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using TelmeZo.ViewModels.Braritra;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using ImageView = Android.Widget.ImageView;
using View = Android.Views.View;
using TelmeZo.Infrastructure;

namespace Next.Droid.Fragments.BrariTra
{
    /// <summary>
    /// Result screen of the identity check in the braritra signup: a welcome screen on success, a
    /// notice and a shop-in-app link otherwise.
    /// </summary>
    public class ExperianFragment : BaseBrariTraViewModelFragment<ExperianViewModel>
    {
        protected override int LayoutResource => Resource.Layout.FragmentExperian;
        /// <summary>
        /// Resolved from the container when the fragment is constructed, not when the view is
        /// created.
        /// </summary>
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();
        private ImageView iconImageView;
        private TextView pageTitleTextView;
        private TextView textView1;
        private TextView textView2;
        private TextView textView3;
        private TextView continueTextView;
        private TextView skipTextView;
        private View divider;
        /// <summary>
        /// Set to AlmostThere only on the not-authenticated path; on the authenticated path it
        /// keeps its default value.
        /// </summary>
        public BrariTraExperianState experianState;

        public ExperianFragment()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            FindViewsById(view);
            SetUpUI();
            // The '**' argument matches the markers around the word in Text, and Underline marks
            // that word as underlined.
            TextViewHelpers.SetCustomFontforSubString(skipTextView, "**", new FontPropertiesObject { Text = "**Skip**", Underline = true });

            // Both labels use this fragment as their click listener; HandleOnClick tells them
            // apart by view id.
            continueTextView.SetOnClickListener(this);
            skipTextView.SetOnClickListener(this);

            return view;
        }

        public void FindViewsById(View view)
        {
            iconImageView = view.FindViewById<ImageView>(Resource.Id.iconImageView);
            pageTitleTextView = view.FindViewById<TextView>(Resource.Id.pageTitleTextView); ;
            textView1 = view.FindViewById<TextView>(Resource.Id.textView1);
            divider = view.FindViewById<View>(Resource.Id.divider1);
            textView2 = view.FindViewById<TextView>(Resource.Id.textView2);
            textView3 = view.FindViewById<TextView>(Resource.Id.textView3);
            continueTextView = view.FindViewById<TextView>(Resource.Id.continueTextView);
            skipTextView = view.FindViewById<TextView>(Resource.Id.skipTextView);
        }

        private void SetUpUI()
        {
            if (ViewModel.ExperianRes.ExperianResponse.AuthResult == AuthenticationResult.Authenticated)
            {
                // With NewUserJourney false the continue action runs straight away and the method
                // returns, so no title, icon or fonts are set.
                if (ClientSession.Current.NewUserJourney == false)
                {
                    ContinueCTAPressed();
                    return;
                }

                SetTitleText("Welcome To Braritra");
                iconImageView.SetImageResource(Resource.Mipmap.BraritraIconGreen);
                // Passing Authenticated keeps textView3 and the skip label visible along with the
                // rest.
                ToggleViewVisibilities(ViewStates.Visible, AuthenticationResult.Authenticated);
            }
            else
            {
                experianState = BrariTraExperianState.AlmostThere;

                SetTitleText("Identity Check");
                // The not-authenticated screen turns the toolbar button into a back button;
                // LeftToolBarIcon_Click pops the braritra screens.
                UpdateBack(Platform.Enumerations.BackButtonState.Back);
                iconImageView.SetImageResource(Resource.Mipmap.ExperianIcon);
                pageTitleTextView.Text = "Almost There…";
                textView1.Text = "We will need to complete some additional security checks. Please place an order online or using the Next app so that we can activate your braritra card.";
                textView2.Text = "We may contact you to confirm a few details once you have placed your order. Simply click the link below to continue.";
                continueTextView.Text = "SHOP IN APP";
                // Passing NotAuthenticated hides textView3 and the skip label, leaving only the
                // notice and the shop link.
                ToggleViewVisibilities(ViewStates.Visible, AuthenticationResult.NotAuthenticated);
            }

            // Fonts are applied on both display paths, but not when the early return above has
            // already run.
            pageTitleTextView.SetTypeface(_typefaceProvider.LightTypeface(), TypefaceStyle.Normal);
            textView1.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            textView2.SetTypeface(_typefaceProvider.LightTypeface(), TypefaceStyle.Normal);
            textView3.SetTypeface(_typefaceProvider.BoldTypeface(), TypefaceStyle.Bold);
            continueTextView.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);
            skipTextView.SetTypeface(_typefaceProvider.LightTypeface(), TypefaceStyle.Normal);
        }

        private void ContinueCTAPressed()
        {
            // Clearing the flag before publishing means a later continue tap takes the else
            // branch.
            if (ClientSession.Current.NewUserJourney == true)
            {
                ClientSession.Current.NewUserJourney = false;
                MessageHub.Current.PublishAsync(new InitiateBrariTraMessage { TargetURL = "secure/account/myaccount/braritra/signin", ExistingNPCustomer = true });
            }
            else
            {
                // Authenticated users confirm through the view model; otherwise the braritra
                // screens are popped.
                if(ViewModel.ExperianRes.ExperianResponse.AuthResult == AuthenticationResult.Authenticated)
                    ViewModel.ConfirmationAction();
                else
                    (Activity as Activities.Start.StartBaseActivity)?.PopBraritraFragments();
            }
        }

        protected override void HandleOnClick(View v)
        {
            // The return stops a continue tap from also reaching the skip or base handling.
            if (v.Id == Resource.Id.continueTextView)
            {
                ContinueCTAPressed();
                return;
            }
            else if (v.Id == Resource.Id.skipTextView)
            {
                // Skipping updates the cookies and shows the braritra toolbar button before the
                // braritra screens are popped.
                UpdateApplicationCookies();
                (Activity as Activities.Start.StartBaseActivity)?.PopBraritraFragments();
            }
            else
            {
                // Any other view id, such as toolbar views, falls back to the base class handling.
                base.HandleOnClick(v);
            }
        }

        protected override void LeftToolBarIcon_Click()
        {
            (Activity as Activities.Start.StartBaseActivity)?.PopBraritraFragments();
        }

        private void UpdateApplicationCookies()
        {
            ClientSession.Current?.UpdateApplicationCookies(false);
            ToolbarController?.UpdateBrariTraButtonVisibility(true);
        }

        /// <summary>
        /// The six main views take viewState directly. textView3 and the skip label are hidden only
        /// when showing a non-authenticated result: (Visible, NotAuthenticated) gives Gone for
        /// both, (Visible, Authenticated) gives Visible, and (Gone, anything) gives Gone.
        /// </summary>
        public void ToggleViewVisibilities(ViewStates viewState, AuthenticationResult authenticationResult)
        {
            iconImageView.Visibility = viewState;
            pageTitleTextView.Visibility = viewState;
            textView1.Visibility = viewState;
            divider.Visibility = viewState;
            textView2.Visibility = viewState;
            continueTextView.Visibility = viewState;

            if(viewState == ViewStates.Visible && authenticationResult != AuthenticationResult.Authenticated)
            {
                textView3.Visibility = ViewStates.Gone;
                skipTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                textView3.Visibility = viewState;
                skipTextView.Visibility = viewState;
            }
        }
    }
}
