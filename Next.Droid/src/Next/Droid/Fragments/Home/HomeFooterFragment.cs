using Android.OS;
using Android.Views;
using Android.Widget;
using AlmeTix.Android.Views;
using AlmeTix.Shared.ViewModels.Interfaces;

namespace Next.Droid.Fragments.Home
{
    /// <summary>
    /// Home page footer: the customer service line (tap to dial), the call-charge note and the
    /// copyright. The support lines are shown only when the view model says so.
    /// </summary>
    public class HomeFooterFragment : BaseTPFragment<IHomeFooterViewModel>
    {
        protected override int LayoutResource => Resource.Layout.home_footer;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var supportTextView = view.FindViewById<TextView>(Resource.Id.homefooter_support_text_view);
            var callChargeTextView = view.FindViewById<TextView>(Resource.Id.homefooter_call_charge_text_view);
            var copyrightTextView = view.FindViewById<TextView>(Resource.Id.homefooter_copyright_text_view);

            var supportState = ViewModel.ShowSupportText ? ViewStates.Visible : ViewStates.Gone;
            supportTextView.Visibility = supportState;
            callChargeTextView.Visibility = supportState;
            supportTextView.Text = ViewModel.SupportText;
            callChargeTextView.Text = ViewModel.CallChargeText;
            copyrightTextView.Text = ViewModel.CopyrightText;
            supportTextView.Click += (sender, e) =>
            {
                if (ViewModel.OpenDialerCommand.CanExecute(null))
                    ViewModel.OpenDialerCommand.Execute(null);
            };
        }
    }
}
