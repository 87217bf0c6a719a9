/*
 * Shows a count badge bound to a BagBadgeViewModel. The constructor inflates the bag_badge layout,
 * looked up by name at run time, tints the badge text view's background with the TabBar style's
 * BagBadgeColor, and subscribes to the view model's property changes. Each ItemCount change is
 * then pushed to the text view on the given activity's UI thread.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels;
using Xamarin.Forms.Platform.Android;
using App = Android.App;

namespace AlmeTix.Android.Views
{
    public class BagBadgeView : FrameLayout
    {
        readonly App.Activity _currentActivity;
        readonly BagBadgeViewModel _viewModel;
        readonly TextView _notificationBadgeTextView;

        public BagBadgeView(Context context, App.Activity currentActivity, BagBadgeViewModel viewModel, IControlStyleProvider controlStyleProvider) : base(context)
        {
            Inflate(Context, Context.Resources.GetIdentifier("bag_badge", "layout", Context.PackageName), this);

            var badge = FindViewById<TextView>(Context.Resources.GetIdentifier("notificationsBadgeTextView", "id", Context.PackageName));
            if (badge is not null)
            {
                _notificationBadgeTextView = badge;
                var tabBarStyle = controlStyleProvider.GetStyle<TabBarControlStyle>("TabBar");
                // SrcIn keeps the shape of the background drawable and replaces its color with the
                // badge color.
                _notificationBadgeTextView.Background.SetColorFilter(new PorterDuffColorFilter(tabBarStyle.BagBadgeColor.ToAndroid(), PorterDuff.Mode.SrcIn));
            }

            _currentActivity = currentActivity;
            _viewModel = viewModel;

            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_viewModel.ItemCount))
            {
                var itemCount = _viewModel.ItemCount;
                // A count of zero hides the badge with Invisible, so it keeps its layout space,
                // and any other count shows it. Updates are skipped when no activity was passed
                // in.
                if (itemCount == 0)
                {
                    // The count is captured before posting, so the UI thread shows the value read
                    // in this event.
                    _currentActivity?.RunOnUiThread(() =>
                    {
                        _notificationBadgeTextView.Visibility = ViewStates.Invisible;
                        _notificationBadgeTextView.Text = itemCount.ToString();
                    });
                    return;
                }

                _currentActivity?.RunOnUiThread(() =>
                {
                    _notificationBadgeTextView.Visibility = ViewStates.Visible;
                    _notificationBadgeTextView.Text = itemCount.ToString();
                });
            }
        }
    }
}
