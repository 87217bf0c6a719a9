/*
 * Lets the user enter an email address for a notify-me request and keeps it in step with the view
 * model's NotifyMeEmailAddress. The field is prefilled from the view model and focused when the
 * view is created. The click and text handlers are attached in OnResume and removed in OnPause, so
 * edits reach the view model only while the fragment is resumed. UpdateUI reflects the view
 * model's invalid-email status, and the keyboard is hidden through the host activity on stop.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities.Start;
using Next.Droid.Platform.Controls;
using System;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.ViewModels;

namespace Next.Droid.Fragments.ProductPage
{
    public class ProductPageNotifyMeFragment : BaseFragment
    {
        private View ContainerView;
        public EditTextWithCustomFont NotifyEmailEditText;
        protected LinearLayout NotifyMeLayout;
        public TextViewWithCustomFont EmailErrorText;
        public StartBaseActivity parentPhoneActivity;
        public Action ShowNotifyMeEmail;
        protected ProductPageDetailsViewModel viewModel;
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();

        public ProductPageNotifyMeFragment(ProductPageDetailsViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        protected override int LayoutResource => Resource.Layout.fragment_productpage_notifyme;
        public override bool ShouldReattachOnRotate => false;

        protected override bool ShouldRetainInstance => false;

        /// <summary>
        /// Turns off window resizing for the soft keyboard and hides the primary navigation while
        /// this fragment is shown.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            parentPhoneActivity = Activity as StartBaseActivity;
            Activity.Window.SetSoftInputMode(SoftInput.AdjustNothing);
            HidePrimaryNavigation = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            ContainerView = base.OnCreateView(inflater, container, savedInstanceState);

            NotifyEmailEditText = ContainerView.FindViewById<EditTextWithCustomFont>(Resource.Id.notifyme_email_edit_text);
            NotifyMeLayout = ContainerView.FindViewById<LinearLayout>(Resource.Id.notifyme_linear_layout);
            EmailErrorText = ContainerView.FindViewById<TextViewWithCustomFont>(Resource.Id.notifyme_error_text);

            EmailErrorText.SetTypeface(_typefaceProvider.RegularTypeface(), TypefaceStyle.Normal);

            NotifyEmailEditText.SetTypeface(_typefaceProvider.LightTypeface(), TypefaceStyle.Normal);
            // Prefilled before TextChanged is subscribed in OnResume, so this assignment does not
            // write back to the view model.
            NotifyEmailEditText.Text = viewModel.NotifyMeEmailAddress;
            NotifyEmailEditText.OverrideInputConnection = true;
            NotifyEmailEditText.RequestFocus();
            UpdateUI();

            return ContainerView;
        }

        public override void OnPause()
        {
            // Pairs with the attach in OnResume so that each resume leaves exactly one handler of
            // each kind.
            NotifyEmailEditText.Click -= NotifyEmailEditText_Click;
            NotifyEmailEditText.TextChanged -= NotifyEmailEditText_TextChanged;
            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();
            NotifyEmailEditText.Click += NotifyEmailEditText_Click;
            NotifyEmailEditText.TextChanged += NotifyEmailEditText_TextChanged;
        }

        /// <summary>
        /// Copies the whole current text on each change, so the view model always holds what the
        /// field shows, including an empty string.
        /// </summary>
        protected void NotifyEmailEditText_TextChanged(object sender, TextChangedEventArgs e)
        {
            viewModel.NotifyMeEmailAddress = NotifyEmailEditText.Text;
        }

        public override void OnStop()
        {
            base.OnStop();
            HideSoftKeyboard();
        }

        private void NotifyEmailEditText_Click(object sender, EventArgs e)
        {
            // Lets the owner react to a tap on the email field.
            ShowNotifyMeEmail.Invoke();
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        private void ShowSoftKeyboard(View input)
        {
            Activity.RunOnUiThread(() =>
            {
                input.RequestFocus();
                var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputMethodManager.ShowSoftInput(input, ShowFlags.Forced);
                inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
            });
        }

        private void HideSoftKeyboard()
        {
            parentPhoneActivity.HideKeyboard();
        }

        /// <summary>
        /// Only the invalid-email state changes anything: the error text is shown and the field
        /// gets its error background. Other states leave the views as inflated, so this does not
        /// clear an earlier error.
        /// </summary>
        private void UpdateUI()
        {
            if (viewModel.NotifyMeUIStatus == NotifyMeUI.WithInvalidEmailError)
            {
                EmailErrorText.Visibility = ViewStates.Visible;
                NotifyEmailEditText.SetBackgroundResource(Resource.Drawable.notify_me_email_edit_text_error_background);
            }
        }

    }
}
